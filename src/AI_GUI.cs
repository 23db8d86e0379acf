/*
 * Turns taps and clicks into menu actions by casting a ray from this object's camera and matching
 * the name of the collider it hits. Each frame, touchRay and mouseRay store the collider under a
 * press start in y and the collider under a release in x. Both fields are static, so other scripts
 * share them. Update handles a few names on release alone, and the rest only when the press and
 * the release hit the same collider. Handled cases clear x so they fire once, and most of them set
 * static flags on other scripts or load a scene. Escape calls backButtonEvent, whose action
 * depends on the scene name read in Start.
 */
using UnityEngine;
public class AI_GUI : MonoBehaviour {
	GameObject buttonSound;
	public GUIStyle textStyle;
	public GameObject[] GUIObject;
	RaycastHit hit;
	Ray ray;
	float rayDistance=100;
	
	/// <summary>
	/// Holds the name of the collider hit when the last press ended; handled cases reset it to an
	/// empty string.
	/// </summary>
	public static string x;
	/// <summary>
	/// Holds the name of the collider hit when the last press began; nothing here clears it.
	/// </summary>
	public static string y;
	
	string nowSceneName;
	
	void Start () {
		// Time.timeScale carries over between scene loads, so every scene with this script starts
		// at normal speed.
		Time.timeScale=1;//set game speed
		GUIObject=GameObject.FindGameObjectsWithTag("GUI");
		camera.aspect = 1.78f;//set camera size to immit screen ratio 16:9
		buttonSound=GameObject.Find("buttonSound");
		nowSceneName=Application.loadedLevelName;//get now scene name
	}
	
	void Update(){//check event
		if(Input.GetKeyDown(KeyCode.Escape)){
			backButtonEvent();
		}
		
		touchRay();
		mouseRay();
		
		// These names act on release alone, without checking where the press began.
		switch(x){
		case "Credit_Back":
			buttonSound.audio.Play();
			AI_Loading.ToLoad="Map";
			Application.LoadLevel("Loading");
			x="";	
			break;
		case "ink01":
			// For the ink cases, x stays set until resetX runs one second later. In that time this
			// case matches again every frame, so the flags are rewritten and another resetX is
			// queued each frame.
			AI_Level02.inkState1=false;
			AI_Level07.inkState1=false;
			Invoke("resetX",1);
			break;
		case "ink02":
			AI_Level02.inkState2=false;
			AI_Level07.inkState2=false;
			Invoke("resetX",1);
			break;
		case "ink03":
			AI_Level02.inkState3=false;
			AI_Level07.inkState3=false;
			Invoke("resetX",1);
			break;
		}
		
		// A press counts only if it began and ended on the same collider, so sliding off a button
		// cancels it. After an action clears x, y keeps the button name, so the action does not
		// repeat.
		if(y==x){//check press type
			switch(x){
			case "GUI_Popup_Reset_Yes":
				// Erases every saved preference, including the difficulty, volume, vibration and
				// sound id that AI_GUISetting reads.
				PlayerPrefs.DeleteAll();
				Application.LoadLevel("Title");
				x="";	
				break;
			
			case "Setting_Credit":
				Application.LoadLevel("Credit");
				x="";
				break;
			
			case "Teach_Next":
				AI_GUIMapTeach.helpmenustate+=1;
				// Help pages run 1 to 4; moving past page 4 closes the help and turns back to page 1.
				if(AI_GUIMapTeach.helpmenustate>4){
					AI_GUIMapTeach.isHelp=false;
					AI_GUIMapTeach.helpmenustate=1;
				}
				x="";
				break;
			
			case "Teach_X":
				AI_GUIMapTeach.isHelp=false;
				x="";
				break;
			
			case "Setting_Question":
				AI_GUIMapTeach.isHelp=true;
				x="";
				break;
			
			case "pauseBotton":
				AI_GUIpauseMenu.isPause=true;
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "pauseResume":
				AI_GUIpauseMenu.isPause=false;
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "pauseRestart":
				AI_GUIpauseMenu.isPause=false;
				// Unlike the Map-bound cases, this leaves AI_Loading.ToLoad unchanged.
				Application.LoadLevel("Loading");
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "pauseHelp":
				AI_GUIpauseMenu.isHelp=true;
				buttonSound.audio.Play();
				x="";
				break;
			
			case "Nextbotton":
				// Cycles the pause help pages 1, 2, 3 and back to 1; any other value is left as it
				// is, but the sound still plays.
				if(AI_GUIpauseMenu.helpmenustate==1){
					AI_GUIpauseMenu.helpmenustate=2;
				}
				else if(AI_GUIpauseMenu.helpmenustate==2){
					AI_GUIpauseMenu.helpmenustate=3;
				}
				else if(AI_GUIpauseMenu.helpmenustate==3){
					AI_GUIpauseMenu.helpmenustate=1;
				}
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "Xbotton":
				AI_GUIpauseMenu.isHelp=false;
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "GUI_WorldMap_GO":
				// tagstate values come from the marker cases below. Odd values and 12 load through
				// Loading, even values 2 to 10 start the talk instead, and any other value does
				// nothing but still clears x.
				if(AI_GUImapPath.tagstate==1||AI_GUImapPath.tagstate==3||
					AI_GUImapPath.tagstate==5||AI_GUImapPath.tagstate==7||
					AI_GUImapPath.tagstate==9||AI_GUImapPath.tagstate==11||
					AI_GUImapPath.tagstate==12){
				
					Application.LoadLevel("Loading");
					buttonSound.audio.Play();
			
				}
				else if(AI_GUImapPath.tagstate==2||AI_GUImapPath.tagstate==4||
					AI_GUImapPath.tagstate==6||AI_GUImapPath.tagstate==8||
					AI_GUImapPath.tagstate==10){
					AI_Talk.talkState=true;
					AI_Talk.isTalking=true;
					buttonSound.audio.Play();
				
				}
				x="";
				break;
				
				
			case "GUI_Result_Next":
				AI_Loading.ToLoad="Map";
				Application.LoadLevel("Loading");
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "GUI_Result_Again":
				Application.LoadLevel("Loading");
				buttonSound.audio.Play();
				x="";	
				break;
			
			case "pauseMenu":
				AI_Loading.ToLoad="Map";
				Application.LoadLevel("Loading");
				buttonSound.audio.Play();
				x=string.Empty;
				AI_GUIpauseMenu.isPause=false;
				break;
			
			
			
			case "ALongTimeAgo":
				// Each map marker sets tagstate 1 to 12 in order. AI_GUIMapMove moves the map
				// camera to the chosen marker, and GUI_WorldMap_GO above acts on it.
				AI_GUImapPath.tagstate=1;
				x="";
				break;
			
			case "Story01":
				AI_GUImapPath.tagstate=2;
				x="";
				break;
			
			case "PrincessRunAway":
				AI_GUImapPath.tagstate=3;
				x="";
				break;
			
			case "Story02":
				AI_GUImapPath.tagstate=4;
				x="";
				break;
			
			case "SeeTheTruth":
				AI_GUImapPath.tagstate=5;
				x="";
				break;
			
			case "Story03":
				AI_GUImapPath.tagstate=6;
				x="";
				break;
			
			case "BigBelly":
				AI_GUImapPath.tagstate=7;
				x="";
				break;
			
			case "Story04":
				AI_GUImapPath.tagstate=8;
				x="";
				break;
			
			case "BigTrashEddy":
				AI_GUImapPath.tagstate=9;
				x="";
				break;
			
			case "Story05":
				AI_GUImapPath.tagstate=10;
				x="";
				break;
			
			case "MadnessSquid":
				AI_GUImapPath.tagstate=11;
				x="";
				break;
			
			case "Henceforth":
				AI_GUImapPath.tagstate=12;
				x="";
				break;
				
			}
		
		}
		
		
	}
	
	void backButtonEvent(){//set action of back button
		if(nowSceneName=="Start"||nowSceneName=="Credit"||nowSceneName=="Result"){
			AI_Loading.ToLoad="Map";
			Application.LoadLevel("Loading");
			
		}
		
		else if(nowSceneName=="EndingStory"){
			Application.LoadLevel("Credit");
		}
		
		else if(nowSceneName=="ED"){
			Application.LoadLevel("Result");
		}
		
		else if(nowSceneName=="Map"){
			// On the map, back first stops a running talk; only when no talk is running does it
			// return to Title.
			if(AI_Talk.isTalking){
				AI_Talk.stopTalking=true;
			}
			else{
				Application.LoadLevel("Title");
			}
		}
		else if(nowSceneName=="Loading"){
			AI_Loading.isBack=true;
		}
		else{
			// Every scene not named above toggles pause, closing the pause help first.
			buttonSound.audio.Play();
			if(AI_GUIpauseMenu.isHelp){
				AI_GUIpauseMenu.isHelp=false;
			}
			AI_GUIpauseMenu.isPause=!AI_GUIpauseMenu.isPause;
		}
	}
	
	void resetX(){
		x="";
	}
	
	void touchRay(){//touch ray
		
		if(Input.touchCount>0){
			// When several touches change phase in one frame, the last touch that hits a collider
			// sets y or x. mouseRay runs afterwards and can overwrite both.
			for(int i=0;i<Input.touchCount;i++){
				
				if(Input.GetTouch(i).phase==TouchPhase.Began){//check if touching begin
					ray=camera.ScreenPointToRay(Input.GetTouch(i).position);
					// A ray that hits nothing leaves y and x unchanged, so a release on empty
					// space keeps the previous name.
					if(Physics.Raycast(ray,out hit,rayDistance)){
					
						y=hit.collider.name;
					}
					
				}
				
				if(Input.GetTouch(i).phase==TouchPhase.Ended){//check touching end
					ray=camera.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray,out hit,rayDistance)){
						x=hit.collider.name;
					}
				}
			}
		}
	}
	
	void mouseRay(){//pc version ray
		if(Input.GetMouseButtonDown(0)){
			ray=camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,rayDistance)){
				
				y=hit.collider.name;
			}
			
		}
		
		if(Input.GetMouseButtonUp(0)){
			ray=camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,rayDistance)){
				
				x=hit.collider.name;
			}
		}
	}
	
}
