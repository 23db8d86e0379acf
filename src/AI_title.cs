/*
 * Runs the title screen. Start fixes landscape orientation, resets time scale to 1 and sets Map as
 * the loading target. Each frame, rays from GUICamera store the collider name under a press in y
 * and under a release in x; a button acts only when both match, so pressing on one and releasing
 * on another does nothing. Escape toggles the quit popup.
 */
using UnityEngine;

public class AI_title : MonoBehaviour {

	public GameObject GUICamera;
	public GameObject Popup;
	private Ray ray;
	private float rayDistance = 100;
	public static string x;
	public static string y;
	
	// Use this for initialization
	void Start () {
		AI_Loading.ToLoad = "Map";
		Time.timeScale  = 1;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	// Update is called once per frame
	void Update () {
		touchRay();
		mouseRay();
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Popup.SetActive(!Popup.activeSelf);
		}
		
		// Clearing x after an action stops it firing again next frame; x and y are static, so they
		// also outlive the scene.
		if(y==x){
		switch(x){
		case "Title":
			Application.LoadLevel("Loading");
			x=string.Empty;
			break;
		
		case "GUI_Popup_Yes":
			Application.Quit();
			x=string.Empty;
			break;
		case "GUI_Popup_No":
			Popup.SetActive(false);
			x=string.Empty;
			break;
		}
		
		}
				
	}
	void touchRay(){
		
		if(Input.touchCount>0){
			for(int i=0;i<Input.touchCount;i++){
				if(Input.GetTouch(i).phase==TouchPhase.Began){
					ray = GUICamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
					RaycastHit hit;
					// A press that hits nothing clears y, while a release that hits nothing leaves
					// x as it was.
					y = string.Empty;
					if(Physics.Raycast(ray, out hit, rayDistance)){
						y = hit.collider.name;
					}
				}
				if(Input.GetTouch(i).phase==TouchPhase.Ended){
					ray = GUICamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, rayDistance)){
						x = hit.collider.name;
					}
				}
			}
		}
	}
	void mouseRay(){
		if(Input.GetMouseButtonDown(0)){
			ray = GUICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			y = string.Empty;
			if(Physics.Raycast(ray, out hit, rayDistance)){
				y = hit.collider.name;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			ray = GUICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, rayDistance)){
				x = hit.collider.name;
			
			}
		}
	}
}
