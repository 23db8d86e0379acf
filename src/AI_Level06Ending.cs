using UnityEngine;

public class AI_Level06Ending : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider other){
		// The frame count check ignores contacts during roughly the first 500 frames, before play
		// has started.
		if(other.gameObject.name=="girl" && Time.frameCount>500){
			AI_Level06.ending=true;
		}
	}
}
