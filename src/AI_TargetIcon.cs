using UnityEngine;

/// <summary>
/// Turns the icon to face the main camera every frame.
/// </summary>
public class AI_TargetIcon : MonoBehaviour {
	GameObject player;
	private GameObject mCamera;

	// Use this for initialization
	void Start () {
		// Found by the name "Main Camera", so that object must exist at Start.
		mCamera = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.LookAt(mCamera.transform.position);
	}
}
