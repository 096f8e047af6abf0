using UnityEngine;

public class RenderarCa : MonoBehaviour {

	// Use this for initialization
	void Start () {
	   // Fixed 35.56 by 20 unit view, a 16:9 ratio, whatever the screen shape.
	   camera.projectionMatrix = Matrix4x4.Ortho(-17.78f, 17.78f, -10.0f, 10.0f, 0.3f, 1000.0f);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
