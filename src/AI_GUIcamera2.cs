using UnityEngine;

public class AI_GUIcamera2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Fixes a 16:9 view whatever the screen shape.
		camera.aspect=1.78f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
