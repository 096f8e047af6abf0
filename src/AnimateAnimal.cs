/*
 * Each frame turns the object to the arcsine of a curve value over time and steps it 0.1 units
 * upward.
 */
using UnityEngine;

public class AnimateAnimal : MonoBehaviour {
	public AnimationCurve animal;
	
	void Start () {
	
	}
	
	void Update () {
		float x = Mathf.Asin (animal.Evaluate (Time.time));
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, x * Mathf.Rad2Deg);
		transform.Translate (Vector3.up * 0.1f);
	}
}
