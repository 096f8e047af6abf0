/*
 * Keeps this object on CreateLinearPath's current segment, turned 90 degrees about z when that
 * segment is named "vertical", and moves its box collider center 0.55 up or down according to
 * CreateLinearPath.dir. A collision with anything not tagged "not_completed" that lies more than
 * 0.9 units from the path start clears allow_draw.
 */
using UnityEngine;

public class PathFollow : MonoBehaviour {
	/// <summary>
	/// Static, so one flag is shared by all instances; Start resets it to true.
	/// </summary>
	public static bool allow_draw;
	// Use this for initialization
	void Start () {
		allow_draw=true;
		transform.position=new Vector3(-18.12993f,6.523851f,0);
		transform.rotation=Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update () {

		if(CreateLinearPath.current.name=="vertical")
		{
			transform.eulerAngles=new Vector3(0,0,90);
			transform.position=CreateLinearPath.current.transform.position;
		}
		else
		{
			transform.eulerAngles=new Vector3(0,0,0);
			transform.position=CreateLinearPath.current.transform.position;
		}
		if(CreateLinearPath.dir==Vector3.up)
			GetComponent<BoxCollider>().center=Vector3.up*0.55f;
		else if(CreateLinearPath.dir==Vector3.left)
			GetComponent<BoxCollider>().center=Vector3.down*0.55f;
		else if(CreateLinearPath.dir==Vector3.right)
			GetComponent<BoxCollider>().center=Vector3.up*0.55f;
		else if(CreateLinearPath.dir==Vector3.down)
			GetComponent<BoxCollider>().center=Vector3.down*0.55f;

	}

	void OnCollisionEnter(Collision c)
	{
		Debug.Log("Collided!!!!!!!!!!!!!!!!"+c.collider.name+" "+c.collider.tag);
		if(c.collider.tag!="not_completed")
		{
			// Colliders within 0.9 of the start point, for example 0.5 away, leave drawing
			// allowed.
			if((CreateLinearPath.start_point-c.collider.transform.position).magnitude>0.9f) 
		
			{
				Debug.Log((c.collider.tag!="not_completed")+"hello"+((CreateLinearPath.start_point-c.collider.transform.position).magnitude>1.5f)+" "+(CreateLinearPath.start_point-c.collider.transform.position).magnitude);
				allow_draw=false;
			}
		}
	}
}
