/*
 * On start, casts eight 1-unit rays (four axes, four diagonals) and turns the object to face the
 * collider hit by the last ray that hit. If none hit, g stays null; LookAt then throws and the
 * catch leaves the rotation unchanged.
 */
using UnityEngine;

public class FenceRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float dis=0;
		RaycastHit h;
		GameObject g=null;
		if(Physics.Raycast(this.transform.position,Vector3.up,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.down,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.left,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.right,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		// Later hits overwrite earlier ones, so a diagonal hit takes priority over an axis hit.
		if(Physics.Raycast(this.transform.position,Vector3.up+Vector3.left,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.up+Vector3.right,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.down+Vector3.left,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		if(Physics.Raycast(this.transform.position,Vector3.down+Vector3.right,out h , 1))
		{
			dis=h.distance;
			g=h.collider.gameObject;
		}
		try
		{
			this.transform.LookAt(g.transform);
		}
		catch (System.Exception ee)
		{
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
