using UnityEngine;

public class AI_Level03AnimationControl : MonoBehaviour {

	public GameObject waveOld;
	public GameObject waveNew;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing G plays the second take and swaps the old wave for a new one at a fixed spot.
		if(Input.GetKeyDown(KeyCode.G))
		{
		animation.CrossFade("Level03Take02",0.5f);
			Instantiate(waveNew,new Vector3(42.28347f,0,-18.82294f),Quaternion.Euler(0, 0, 0));
			Destroy(waveOld);
		}
	}
}
