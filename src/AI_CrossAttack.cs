/*
 * Runs a timed two-target tap challenge. Each enable schedules the hitter at 4.9 s and
 * self-deactivation at 9 s, while Update raycasts touches and mouse clicks through the GUI camera.
 * A press stores the collider it began on and a release the one it ended on. When both match a
 * target, that target is cancelled and its side flag set. HiterTrigger reads the flags to place
 * the hitter, and Deactive recentres it and re-enables both targets for the next round.
 */
using UnityEngine;

public class AI_CrossAttack : MonoBehaviour {

	public GameObject crossR ;
	public GameObject crossL ;
	public GameObject TargetcrossR ;
	public GameObject TargetcrossL ;
	public GameObject Hitter ; 
	private float rayDistance = 100.0f ;
	private Ray ray ;
	
	public GameObject GuiCamera ;
	
	private string doneName ;
	private string ongoingName ;
	
	private bool right ;
	private bool left ;
	
	public AudioSource sound ;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		Invoke("HiterTrigger" , 4.9f );
		Invoke("Deactive" , 9.0f );
		// Flags are cleared on every enable rather than once in Start, so each round begins with
		// no target cleared.
		right = false ;
		left = false ;
	}
	
	// Update is called once per frame
	void Update () {
		touchRay();
		mouseRay();
		// Equal names mean the press and the release landed on the same collider; clearing
		// doneName afterwards stops the same match from firing again next frame.
		if( ongoingName == doneName ){
			switch ( doneName ){
				case "CrossAttackR" :
					crossR.animation.CrossFade("CrossAttackRCancel" , 0.1f );
					TargetcrossR.SetActive(false);
					sound.Play();
					right = true ;
					doneName = string.Empty ;
				break ;
				case "CrossAttackL" :
					crossL.animation.CrossFade("CrossAttaceLCancel" , 0.1f );
					TargetcrossL.SetActive(false);
					sound.Play();
					left = true ;
					doneName = string.Empty ;
				break ;
			}
		}
	}
	
	void Deactive(){
		// The hitter is recentred before disabling so the next round starts it from the centre.
		Hitter.transform.localPosition = new Vector3( 0.0f , -0.6870384f , -2.647133f );
		gameObject.SetActive(false);
		TargetcrossL.SetActive(true);
		TargetcrossR.SetActive(true);
	}
	
	void HiterTrigger(){
		// With neither target cleared the hitter sits at x 0; clearing only the right puts it at x
		// 14, only the left at x -14; with both cleared it is not activated.
		if( !right && !left ){
			Hitter.transform.localPosition = new Vector3( 0.0f , -0.6870384f , -2.647133f );
			Hitter.SetActive(true);
		}else if( right && !left ){
			Hitter.transform.localPosition = new Vector3( 14.0f , -0.6870384f , -2.647133f );
			Hitter.SetActive(true);
		}else if( !right && left ){
			Hitter.transform.localPosition = new Vector3( -14.0f , -0.6870384f , -2.647133f );
			Hitter.SetActive(true);
		}
		TargetcrossL.SetActive(false);
		TargetcrossR.SetActive(false);
	}
   
	void touchRay(){
		if( Input.touchCount > 0 ){
			// Each touch that begins or ends is raycast separately, so with several fingers the
			// last one in the list to hit a collider this frame sets the name.
			for( int i = 0 ; i < Input.touchCount ; i ++ ){
				if ( Input.GetTouch(i).phase == TouchPhase.Began ){
					ray = GuiCamera.camera.ScreenPointToRay( Input.GetTouch(i).position );
					RaycastHit hit ;
					if( Physics.Raycast ( ray , out hit , rayDistance )){
						ongoingName = hit.collider.name ;
					}
				}
				if ( Input.GetTouch(i).phase == TouchPhase.Ended) {
                    ray = GuiCamera.camera.ScreenPointToRay( Input.GetTouch(i).position );
                    RaycastHit hit ;
					if( Physics.Raycast ( ray , out hit , rayDistance )){
						doneName = hit.collider.name ;
					}
                }
			}
		}
	}
	
	void mouseRay(){
		if( Input.GetMouseButtonDown(0)){
			ray = GuiCamera.camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit ;
			if( Physics.Raycast ( ray , out hit , rayDistance ))
				ongoingName = hit.collider.name ;
		}
		if( Input.GetMouseButtonUp(0) ){
			ray = GuiCamera.camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit ;
			if( Physics.Raycast ( ray , out hit , rayDistance ))
				doneName = hit.collider.name ;
		}
	}
}
