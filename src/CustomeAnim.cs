/*
 * Alternates every animation state between speed 1.5 and 0.5 every 0.1 seconds, and restarts the
 * animation whenever it stops unless stop is true.
 */
using UnityEngine;
using System.Collections;

public class CustomeAnim : MonoBehaviour {


	bool b = false;
	public bool stop = false;
	public bool stop_by_collider;
	// Use this for initialization
	void Start () {
		StartCoroutine(wait());
		
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.1f);
		if (b==true) {
			b=false;
			foreach(AnimationState state in animation) {
				state.speed=0.5f;
			}
		}
		else {
			b=true;
			foreach(AnimationState state in animation) {
				state.speed=1.5f;

			}
		}
		// Starting itself again keeps the speed toggle repeating.
		StartCoroutine(wait());
	}

	// Update is called once per frame
	void Update () {
		if (!(animation.isPlaying) && stop == false) {
			animation.Play();
		}

				
	}
}
