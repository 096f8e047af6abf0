using UnityEngine;

public class CreateRender : MonoBehaviour {
	public static RenderTexture t;
	// Use this for initialization
	void Start () {
		// Renders at 100 pixels high with width matched to the screen aspect, e.g. 1920x1080 gives
		// 178x100.
		t= new RenderTexture(Mathf.CeilToInt (Screen.width/(float)Screen.height*100),100,24,RenderTextureFormat.ARGB32,RenderTextureReadWrite.Linear);
		camera.targetTexture=t;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
