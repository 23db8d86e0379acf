/*
 * Lets the player kill a target by tapping or clicking it. A press stores the name of the collider
 * under the pointer in y, and a release stores it in x. When both names match the bad-meat icon
 * name, Update plays the impact sound, fades to the death animation, removes its own collider and
 * destroys the hit object. Trigger contact with an object named life lowers the shared life count.
 */
using UnityEngine;

public class AI_BadMeat : MonoBehaviour {
	public GameObject mCamera;	
	Ray ray;
	
	string x;
	string y;
	
	RaycastHit hit;
	float rayDistance = 100000;
		
	public AudioClip impact;
	
	void Start() {
		mCamera = GameObject.Find ("Main Camera");
	}	
	
	void Update () {
		touchRay ();
		mouseRay ();
		
			if(x==y) {
				switch(x){
					case "TargetIconBadMeat":
						audio.PlayOneShot(impact,1.0f);
						animation.CrossFade("BadMeatDead",0.4f);
						// Clearing x stops the same match from firing again next frame, while y
						// still holds the name.
						x="";
						Destroy (collider);
					
						Destroy (hit.collider.gameObject,0.2f);
						break;
				}
			}

	}
		
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name=="life") {
			AI_ScoreSystem.life--;
		}
	}
	
	void touchRay() {
		if (Input.touchCount > 0) {
			for(var i=0;i<Input.touchCount;i++){
				
				if(Input.GetTouch (i).phase == TouchPhase.Began) {
					ray = mCamera.camera.ScreenPointToRay (Input.GetTouch (i).position);
					if(Physics.Raycast(ray, out hit, rayDistance)) {
					y = hit.collider.name;
					}
			 	}
				if(Input.GetTouch (i).phase == TouchPhase.Ended) {
					ray = mCamera.camera.ScreenPointToRay (Input.GetTouch (i).position);
					if(Physics.Raycast(ray, out hit, rayDistance)) {
						x = hit.collider.name;
					}
			 	}
			 }
		}
	}
	
	void mouseRay () {
		if (Input.GetMouseButtonDown (0)){
			ray = mCamera.camera.ScreenPointToRay (Input.mousePosition);
					if(Physics.Raycast(ray, out hit, rayDistance)) {
				y = hit.collider.name;
			}
		}
		if (Input.GetMouseButtonUp (0)){
			ray = mCamera.camera.ScreenPointToRay (Input.mousePosition);
					if(Physics.Raycast(ray, out hit, rayDistance)) {
				x = hit.collider.name;
			}
		}
	}
	

}
