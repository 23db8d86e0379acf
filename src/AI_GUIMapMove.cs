/*
 * Drives the world-map camera. It pans the camera by drag with a gliding stop, eases it to a
 * marker's spot when AI_GUImapPath.tagstate changes, and handles a music volume label that slides
 * between two positions. Its own x holds only the collider under the latest press start. The pan
 * and label code therefore keep running after release, until a later press hits some other
 * collider. The frame rate is fixed at 30, so the per-frame decay of the glide depends on it.
 */
using UnityEngine;

public class AI_GUIMapMove : MonoBehaviour {
	RaycastHit hit;
	Ray ray;
	float rayDistance = 100;
	/// <summary>
	/// Set only on press start and never cleared; a press that hits nothing keeps the previous
	/// name.
	/// </summary>
	string x;//check press type

	
	public GameObject playerTag;
	public GameObject GUIcamera;
	/// <summary>
	/// Starts at 0, so on the first frame any tagstate from 1 to 12 counts as a change and moves
	/// the camera.
	/// </summary>
	int oldlevel;

	Vector3 lastPos = Vector3.zero;
	Vector3 delta = Vector3.zero;
	public GameObject settingLable;//BGM lable


	Vector3 SettingMousePosition=Vector3.zero;//BGM mouspoint position
	Vector3 SettingMouseDelta=Vector3.zero;//BGM mouse point position change value
	Vector3 NowLablePosition=Vector3.zero;//BGM lable position
	public AudioSource BGM;
	void Start () {
		Application.targetFrameRate=30;//set frame
	}
	
	void Update () {
		touchRay();
		mouseRay();

		if(oldlevel!=AI_GUImapPath.tagstate){//judge GUIcamera position should be movie or not
			switch(AI_GUImapPath.tagstate){
			case 1:
				// Each marker has a fixed local target for the camera, reached in one second.
				iTween.MoveTo(GUIcamera,iTween.Hash("x",0,"y",0.2,"time",1,"islocal",true));
				break;
			case 2:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",0.037,"y",-0.32,"time",1,"islocal",true));
				break;
			case 3:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",0.0136,"y",-1.3,"time",1,"islocal",true));
				break;
			case 4:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",0.5,"y",-0.95,"time",1,"islocal",true));
				break;
			case 5:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",1.5,"y",-1.3,"time",1,"islocal",true));
				break;
			case 6:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",1.85,"y",-0.75,"time",1,"islocal",true));
				break;
			case 7:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",2.69,"y",-1.3,"time",1,"islocal",true));
				break;
			case 8:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",3.35,"y",-1.3,"time",1,"islocal",true));
				break;
			case 9:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",3.7,"y",-1.3,"time",1,"islocal",true));
				break;
			case 10:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",3,"y",-0.1,"time",1,"islocal",true));
				break;
			case 11:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",1.9,"y",-0.2,"time",1,"islocal",true));
				break;
			case 12:
				iTween.MoveTo(GUIcamera,iTween.Hash("x",0.6,"y",0,"time",1,"islocal",true));
				break;
			}
			oldlevel=AI_GUImapPath.tagstate;

		}
		
		// Panning needs the press to have begun on MapBG, no typing in progress, and no tweens on
		// this object or on playerTag, so a drag does not fight a running move.
		if(x=="MapBG"&&AI_TypingMachine.talkingStart==false&&iTween.Count(gameObject)==0&&iTween.Count(playerTag)==0){
			if(Input.GetMouseButtonDown(0)){//judge the cursor position change value
				lastPos = GUIcamera.camera.ScreenToWorldPoint(Input.mousePosition);
			}else if(Input.GetMouseButton(0)){
				// delta is the pointer's world-space shift since the previous frame; subtracting
				// it from the camera makes the map follow the finger.
				delta = GUIcamera.camera.ScreenToWorldPoint(Input.mousePosition) - lastPos;
			}
			// After release, delta shrinks to three quarters each frame, giving a glide: 0.4, then
			// 0.3, then 0.225, and so on toward zero.
			if(!Input.GetMouseButton(0))delta.x *=.75f;
			if(!Input.GetMouseButton(0))delta.y *=.75f;
			// Allowed camera range is x 0 to 3.7 and y -1.3 to 0.2. It is checked only on release:
			// each axis out of range is tweened back in 0.2 s, and the corner checks tween both
			// axes at once.
			if(Input.GetMouseButtonUp(0)){//when mouse button is up
				if(GUIcamera.transform.position.y>.2f){
					iTween.MoveTo(GUIcamera, iTween.Hash("y",.2f,"time", .2f, "easetype", iTween.EaseType.linear));
				}
				if(GUIcamera.transform.position.y<-1.3f){
					iTween.MoveTo(GUIcamera, iTween.Hash("y",-1.3f,"time", .2f, "easetype", iTween.EaseType.linear));
				}
				if(GUIcamera.transform.position.x>3.7f){
					iTween.MoveTo(GUIcamera, iTween.Hash("x",3.7f,"time", .2f, "easetype", iTween.EaseType.linear));
				}
				if(GUIcamera.transform.position.x<0f){
					iTween.MoveTo(GUIcamera, iTween.Hash("x",0f,"time", .2f, "easetype", iTween.EaseType.linear));
				}
				if(GUIcamera.transform.position.y>.2f){
					if(GUIcamera.transform.position.x>3.7f){
						iTween.MoveTo(GUIcamera, iTween.Hash("y",.2f, "x", 3.7f, "time", .2f, "easetype", iTween.EaseType.linear));
				
					}
				}
				if(GUIcamera.transform.position.y>.2f){
					if(GUIcamera.transform.position.x<0f){
						iTween.MoveTo(GUIcamera, iTween.Hash("y",.2f, "x", 0f, "time", .2f, "easetype", iTween.EaseType.linear));
					}
				}
				if(GUIcamera.transform.position.y<-1.3f){
					if(GUIcamera.transform.position.x<0f){
						iTween.MoveTo(GUIcamera, iTween.Hash("y",-1.3f, "x", 0f, "time", .2f, "easetype", iTween.EaseType.linear));
				
					}
				}
				if(GUIcamera.transform.position.y<-1.3f){
					if(GUIcamera.transform.position.x>3.7f){
						iTween.MoveTo(GUIcamera, iTween.Hash("y",-1.3f, "x", 3.7f, "time", .2f, "easetype", iTween.EaseType.linear));
					}
				}
			}
			// Runs every frame the block is active, including after release, so the glide
			// continues while delta decays.
			GUIcamera.transform.position -= new Vector3(delta.x,delta.y,0);
			// Read again after the move, so the next delta measures only new pointer motion.
			lastPos = GUIcamera.camera.ScreenToWorldPoint(Input.mousePosition);
		}
		
		// The volume label responds only while the map camera is still and the last drag step is
		// below 0.05 either way.
		if(x=="GUI_Setting_Lable"&&iTween.Count(GUIcamera)==0&&Mathf.Abs(delta.x)<0.05f&&Mathf.Abs(delta.y)<0.05f){
		//judge left or right press BGM
			if(Input.GetMouseButtonDown(0)){
				// Press start stores the pointer and label positions so the drag is measured from
				// them.
				SettingMousePosition=GUIcamera.camera.ScreenToWorldPoint(Input.mousePosition);
				SettingMouseDelta=Vector3.zero;
				NowLablePosition=settingLable.transform.position;
			}else if(Input.GetMouseButton(0)){
				SettingMouseDelta=GUIcamera.camera.ScreenToWorldPoint(Input.mousePosition)-SettingMousePosition;//the postion change vaule
				// The label follows the drag only while its x stays below -4.2.
				if(NowLablePosition.x+SettingMouseDelta.x<-4.2f){
					settingLable.transform.position=new Vector3(NowLablePosition.x+SettingMouseDelta.x,NowLablePosition.y,-1);
				}
			}else if (Input.GetMouseButtonUp(0)&&SettingMouseDelta.x>0){
					iTween.MoveTo(settingLable,iTween.Hash("x",-4.5F,"time",.5F,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
					BGM.volume=.2f;
				}
			else if(Input.GetMouseButtonUp(0)&&SettingMouseDelta.x<0){
					iTween.MoveTo(settingLable,iTween.Hash("x",-7F,"time",.5F,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
					BGM.volume=.8f;

			}
			else if(Input.GetMouseButtonUp(0)){
					iTween.MoveTo(settingLable,iTween.Hash("x",-4.5F,"time",.5F,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
					BGM.volume=.2f;
			}
		}
		oldlevel=AI_GUImapPath.tagstate;
	}
	
	void touchRay(){//touch ray
		
		if(Input.touchCount>0){
			for(int i=0;i<Input.touchCount;i++){
				
				if(Input.GetTouch(i).phase==TouchPhase.Began){
					ray=GUIcamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray,out hit,rayDistance)){
						x=hit.collider.name;	
					}
				}
			}
		}
	}
	
	void mouseRay(){// pc version touch ray
		if(Input.GetMouseButtonDown(0)){
			ray=GUIcamera.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,rayDistance)){
				x=hit.collider.name;
			}
		}
	}
}
