/*
 * Runs a settings screen: difficulty, a volume step from 1 to 9, vibration, a reset popup and a
 * choice among ten sounds. Each choice is saved in PlayerPrefs and copied into static fields that
 * other scripts read. Start calls getSoundID to load the stored values and show the matching
 * objects. As in AI_GUI, a GCamera ray stores the collider under a press start in y and under a
 * release in x, and actions run only when the two match. Update also shows Diff only while
 * AI_GUImapPath.tagstate is 3, 5, 7 or 9.
 */
using UnityEngine;

public class AI_GUISetting : MonoBehaviour {
	string objname;
	RaycastHit hit;
	Ray ray;
	float rayDistance=100;
	public GameObject GCamera;
	string y;
	string x;
	GameObject temp;
	/// <summary>
	/// Static, so other scripts can read the current difficulty without a reference to this object.
	/// </summary>
	public static bool ishard=false;
	
	public GameObject[] Selected;
	public GameObject[] Setting;
	public GameObject[] VibrateSetting;//Vibrate setting
	public GameObject Setting_Slide_Dot;
	public GameObject Setting_Slide_UponLine;
	public GameObject popup;
	float volume;
	Vector3 SettingMousePosition=Vector3.zero;
	Vector3 SettingMouseDelta=Vector3.zero;
	Vector3 NowLablePosition=Vector3.zero;
	void Start () {
		getSoundID();//set player choose
		buttonSound=GameObject.Find("buttonSound");
	}
	
	void Update () {
		touchRay();//touch ray
		mouseRay();//pc verison mouse ray
		
		// Diff changes only when tagstate changes; oldstate starts at 0, so tagstate 0 leaves Diff
		// as the scene set it.
		if(AI_GUImapPath.tagstate!=oldstate){
			if(AI_GUImapPath.tagstate==3||AI_GUImapPath.tagstate==5||
				AI_GUImapPath.tagstate==7||AI_GUImapPath.tagstate==9){
				Diff.SetActive(true);
			}
			else{
				Diff.SetActive(false);
			}
		}
		oldstate=AI_GUImapPath.tagstate;
		if(y==x){// check press is true end
			// objname keeps the name after the switch clears x, so the sound-choice block below
			// still sees it.
			objname=x;
			switch(x){
			case "GUI_Difficult_EasyOff":
				hard[1].SetActive(true);//set easy
				hard[0].SetActive(false);
				PlayerPrefs.SetInt("isHard",0);
				ishard=false;
				x="";
				buttonSound.audio.Play();
				
				break;
			case "GUI_Difficult_HardOff":
				hard[0].SetActive(true);//set hard
				hard[1].SetActive(false);
				PlayerPrefs.SetInt("isHard",1);
				ishard=true;
				x="";
				buttonSound.audio.Play();
				break;
			
			case "Setting_Slide_Sub":
				// Volume stays within 1 to 9. At a limit the value is unchanged, but it is still
				// saved and the test sound still plays.
				if(AI_SoundEffect.soundVolume>1){
					AI_SoundEffect.soundVolume--;
					AI_SoundEffect.soundPlay=true;
					PlayerPrefs.SetInt("Volume",AI_SoundEffect.soundVolume);
				}
				else{
					AI_SoundEffect.soundVolume=1;
					AI_SoundEffect.soundPlay=true;
					PlayerPrefs.SetInt("Volume",AI_SoundEffect.soundVolume);
				}
				x="";
				break;
			
			case "Setting_Slide_Add":
				 if(AI_SoundEffect.soundVolume<9){
					AI_SoundEffect.soundVolume++;	
					AI_SoundEffect.soundPlay=true;
					PlayerPrefs.SetInt("Volume",AI_SoundEffect.soundVolume);
				}
				else{
					AI_SoundEffect.soundVolume=9;
					AI_SoundEffect.soundPlay=true;
					PlayerPrefs.SetInt("Volume",AI_SoundEffect.soundVolume);
				}
				x="";
				break;
			
			case "Setting_Reset":
				popup.SetActive(true);
				x="";	
				break;
			
			case "GUI_Popup_Reset_No":
				popup.SetActive(false);
				x="";
				break;
			
			case "Setting_Off":
				VibrateSetting[0].SetActive(true);
				VibrateSetting[1].SetActive(false);
				
				
 				// Vibrate is stored inverted: 1 means off and 0 means on, so a missing key, read
 				// as 0, means on.
 				AI_ScoreSystem.Vibrate = false;
				PlayerPrefs.SetInt("Vibrate",1);
	
				x="";
				break;
			
			case "Setting_On":
				VibrateSetting[0].SetActive(false);
				VibrateSetting[1].SetActive(true);
				AI_ScoreSystem.Vibrate = true;
				PlayerPrefs.SetInt("Vibrate",0);
			
				x="";
				break;
			}
			

			// The sound cases do not clear x, so after a release on one of them this block runs
			// again every frame; the test sound is limited to the release frame by the check
			// below.
			if(objname=="Setting_A"||objname=="Setting_B"||objname=="Setting_C"||objname=="Setting_D"||objname=="Setting_E"
									||objname=="Setting_F"||objname=="Setting_G"||objname=="Setting_H"||objname=="Setting_I"||objname=="Setting_J"){
				// Clears all ten markers before showing the chosen one, so Selected needs at least
				// ten entries.
				for(int i=0;i<10;i++){
					Selected[i].SetActive(false);
				}
				switch(objname){
				case "Setting_A":
					AI_ScoreSystem.id=0;
					PlayerPrefs.SetInt("soundID",0);
					Selected[0].SetActive(true);
					break;
				case "Setting_B":
					AI_ScoreSystem.id=1;	
					PlayerPrefs.SetInt("soundID",1);
					Selected[1].SetActive(true);
					break;
				case "Setting_C":
					AI_ScoreSystem.id=2;
					PlayerPrefs.SetInt("soundID",2);
					Selected[2].SetActive(true);
					break;
				case "Setting_D":
					AI_ScoreSystem.id=3;
					PlayerPrefs.SetInt("soundID",3);
					Selected[3].SetActive(true);
					break;
				case "Setting_E":
					AI_ScoreSystem.id=4;
					PlayerPrefs.SetInt("soundID",4);	
					Selected[4].SetActive(true);
					break;
				case "Setting_F":
					AI_ScoreSystem.id=5;
					PlayerPrefs.SetInt("soundID",5);
					Selected[5].SetActive(true);
					break;
				case "Setting_G":
					AI_ScoreSystem.id=6;
					PlayerPrefs.SetInt("soundID",6);
					Selected[6].SetActive(true);
					break;
				case "Setting_H":
					AI_ScoreSystem.id=7;
					PlayerPrefs.SetInt("soundID",7);
					Selected[7].SetActive(true);
					break;
				case "Setting_I":
					AI_ScoreSystem.id=8;
					PlayerPrefs.SetInt("soundID",8);
					Selected[8].SetActive(true);
					break;
				case "Setting_J":
					AI_ScoreSystem.id=9;
					PlayerPrefs.SetInt("soundID",9);
					Selected[9].SetActive(true);
					break;
				}
				if(Input.GetMouseButtonUp(0)){
					AI_SoundEffect.soundPlay=true;
				}
			}
		}
	}
	
	void getSoundID(){
		// A missing key reads as 0, which gives easy.
		if(PlayerPrefs.GetInt("isHard")==0){
			ishard=false;
		}
		else{
			ishard=true;
		}
		if(ishard){
			hard[0].SetActive(true);
			hard[1].SetActive(false);
		}
		else{
			hard[1].SetActive(true);
			hard[0].SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Vibrate")==1){
			VibrateSetting[0].SetActive(true);
			VibrateSetting[1].SetActive(false);
			AI_ScoreSystem.Vibrate = false;
		}
		else{
			VibrateSetting[0].SetActive(false);
			VibrateSetting[1].SetActive(true);
			AI_ScoreSystem.Vibrate = true;
		}
	
		// A stored 0 or a missing key becomes 9, so a first run starts at full volume.
		if(PlayerPrefs.GetInt("Volume")==0){
			PlayerPrefs.SetInt("Volume",9);
		}
		AI_SoundEffect.soundVolume=PlayerPrefs.GetInt("Volume");
		
		AI_ScoreSystem.id=PlayerPrefs.GetInt("soundID");
		// An id outside 0 to 9 shows no marker.
		switch(AI_ScoreSystem.id){
		case 0:
			Selected[0].SetActive(true);
			break;
		case 1:
			Selected[1].SetActive(true);
			break;
		case 2:
			Selected[2].SetActive(true);
			break;
		case 3:
			Selected[3].SetActive(true);
			break;
		case 4:
			Selected[4].SetActive(true);
			break;
		case 5:
			Selected[5].SetActive(true);
			break;
		case 6:
			Selected[6].SetActive(true);
			break;
		case 7:
			Selected[7].SetActive(true);
			break;
		case 8:
			Selected[8].SetActive(true);
			break;
		case 9:
			Selected[9].SetActive(true);
			break;
		}
	}
	
	void touchRay(){//touch ray
		
		if(Input.touchCount>0){
			for(int i=0;i<Input.touchCount;i++){
				
				if(Input.GetTouch(i).phase==TouchPhase.Began){
					ray=GCamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray,out hit,rayDistance)){
						y=hit.collider.name;	
					}
				}
				
				if(Input.GetTouch(i).phase==TouchPhase.Ended){
					ray=GCamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray,out hit,rayDistance)){
						x=hit.collider.name;
					}
				}
			}
		}
	}
	
	void mouseRay(){// pc version touch ray
		if(Input.GetMouseButtonDown(0)){
			ray=GCamera.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,rayDistance)){
				y=hit.collider.name;
			}
		}
		
		if(Input.GetMouseButtonUp(0)){
			ray=GCamera.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,rayDistance)){
				x=hit.collider.name;
			}
		}
	}
	
	/// <summary>
	/// hard[0] is the object shown for hard and hard[1] the one shown for easy; exactly one is
	/// active after getSoundID or a difficulty press.
	/// </summary>
	public GameObject[] hard;
	public GameObject Diff;
	int oldstate;
	GameObject buttonSound;
}
