using UnityEngine;

public class Sounds : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object and its sound alive through scene changes.
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
	}
	void Update () {
	
	}
}
