/*
 * Records a mouse-drawn stroke in world space, then turns it into spaced fence posts along a
 * LineRenderer. After that it reads a 256×256 render texture and flood-fills from the player's
 * screen position. It logs whether the filled count is at most 10% of the texture's pixels. The
 * draw flag stops new strokes until this finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour 
{
	private List<Vector3> points;
	public GameObject g,line;
	private Vector3 lastv;
	GameObject curr;
	public Texture2D t;
	bool draw;
	public RenderTexture texture;
	void Start()
	{
		points = new List<Vector3>();
		draw = true;
	}
	IEnumerator InstantiateFence(List<Vector3> final_point)
	{
		draw = false;
		for (int i =0; i< final_point.Count;i++)
		{
			Instantiate(g, final_point[i],Quaternion.identity);
			// curr is the line object created on mouse-down, so the line grows one vertex per
			// post.
			curr.GetComponent<LineRenderer>().SetVertexCount(i+1);
			curr.GetComponent<LineRenderer>().SetPosition(i,final_point[i]);
			yield return new WaitForSeconds(0.001f);
		}
		if(t == null)
			t = new Texture2D(256,256);
		RenderTexture.active = texture;
		// ReadPixels copies from RenderTexture.active, which is why texture is set as active
		// first.
		t.ReadPixels(new Rect(0,0,256,256),0,0);
		Vector3 screen_points = Camera.main.WorldToScreenPoint(GameObject.FindGameObjectWithTag("Player").transform.position);
		// The screen position is scaled into the 256 grid; x=960 on a 1920-wide screen becomes
		// 128.
		int c = t.FloodFillArea((int)(screen_points.x*256/Screen.width),(int)(screen_points.y*256/Screen.height),Color.blue);
		// 65536 is 256×256, so this is c as a fraction of all texture pixels.
		Debug.Log(c/65536f);
		t.Apply(false,false);
		if(c/65536f <= 0.1f){
			Debug.Log("true.....");
		}else{
			Debug.Log("false.....");
		}
		draw = true;
	}
	void Update () 
	{
		if(draw)
		{
			if(Input.GetMouseButtonDown(0))
			{
				points.Clear();
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
				lastv = mousePos;
				curr = GameObject.Instantiate(line,Vector3.zero,Quaternion.identity) as GameObject;
				points.Add(mousePos);
			}
			if(Input.GetMouseButton(0) && points.Count > 0)
			{
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
				// Frames with no movement add no duplicate point.
				if(mousePos != lastv)
				{
					points.Add (mousePos);
				}
				lastv = mousePos;
			}
			if(Input.GetMouseButtonUp(0) && points.Count > 1)
			{
				BezierPath bezierPath=new BezierPath();
				bezierPath.SetControlPoints(points);
				bezierPath.Interpolate(points,1f);
				List<Vector3> predict_points = bezierPath.GetDrawingPoints0();
				List<Vector3> final_point = new List<Vector3>();
				
				final_point.Add(predict_points[0]);
				// Keeps only points more than about 0.45 units (squared 0.2) from the last kept
				// one; at i=0 the distance is 0, so the first point isn't doubled.
				for(int i = 0 ;i <predict_points.Count ; i++)
				{
					if((final_point[final_point.Count-1] - predict_points[i]).sqrMagnitude >.2f)
						final_point.Add(predict_points[i]);
				}
				
				StartCoroutine(InstantiateFence(final_point));
				// final_point is a separate list of value copies, so clearing points leaves the
				// running coroutine unaffected.
				points.Clear();
			}
		}
	}
}
