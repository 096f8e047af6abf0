using UnityEngine;

public class MyPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Logs the position every frame.
		Debug.Log(transform.position);	
	}
}
