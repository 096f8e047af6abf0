/*
 * Each frame rotates the object in 360 steps about the z axis, casting a ray along its right axis
 * at each step. The first pass keeps the nearest hit within 100 units. The second pass counts hits
 * within 6 units and sums their distances.
 */
using UnityEngine;

public class CheckCatched : MonoBehaviour {

	private float average =10;
	// Use this for initialization
	void Start () {
		average=10;
	}
	
	// Update is called once per frame
	void Update () {
		float ave=100;
		bool break_bool = true;
		int count =0;
		average = 0.0f;
		GameObject prev = null;
		RaycastHit graphHit;
		if (Physics.Raycast (transform.position, transform.right, out graphHit, 100)) {
			prev = graphHit.collider.gameObject;
		}
		for (int i = 0; i < 360; i++) {
			transform.RotateAround(Vector3.forward, 1.0f);
			 if (Physics.Raycast (transform.position, transform.right, out graphHit, 100)) {
				if(ave>graphHit.distance)
					ave=graphHit.distance;
				}
		}
		// If no ray hits during the first pass, ave stays 100, so average becomes 103.
		average = (ave+3);
		 ave=0;
		count=0;
		for (int i = 0; i < 360; i++) {
			transform.RotateAround(Vector3.forward, 1.0f);
			if (Physics.Raycast (transform.position, transform.right, out graphHit, 6)) {
				count++;
				break_bool=false;
				ave+=graphHit.distance;
			}
		}
	}
}
