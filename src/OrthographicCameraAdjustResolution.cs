using UnityEngine;

public class OrthographicCameraAdjustResolution : MonoBehaviour {
  void Start() {
   // Fixed 26.6 by 20 unit view, a 4:3 ratio, whatever the screen shape.
   camera.projectionMatrix = Matrix4x4.Ortho(-13.3f, 13.3f, -10.0f, 10.0f, 0.3f, 1000.0f);
	}
	
	// Update is called once per frame
	void Update () {

	}

}
