/*
 * Turns a note to face the main camera. When a matching collider enters (girl for tag note,
 * crabfighter or weaponTrigger for tag crab), it plays feedback and updates the combo from the
 * note's number, the name part before the comma.
 */
using UnityEngine;

public class AI_noteAlphaAndComboForLevel07 : MonoBehaviour {
	float alpha;
	string[] proccessName;
	void Start () {

		//把 OBJ name 照 , 切割成數值 and 模式判断
		proccessName=gameObject.name.Split(',');

	}

	void Update () {
		transform.LookAt(Camera.mainCamera.transform.position);
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="girl"&&this.gameObject.tag=="note"){
			int a=int.Parse(proccessName[0]);
			combo();
			AI_ScoreSystem.lastnote=a;
		}
		if(other.gameObject.name=="crabfighter"&&this.gameObject.tag=="crab"){
			int b=int.Parse(proccessName[0]);
			combo();
			AI_ScoreSystem.lastnote=b;
		}
		if(other.gameObject.name=="weaponTrigger"&&this.gameObject.tag=="crab"){
			int d=int.Parse(proccessName[0]);
			combo();
			AI_ScoreSystem.lastnote=d;
		}
	}
	/// <summary>
	/// Must run before lastnote is set: with lastnote 41, note 42 extends the combo and any other
	/// number resets it to 1.
	/// </summary>
	void combo(){
		if(AI_ScoreSystem.Vibrate){
				if(Application.platform==RuntimePlatform.Android){
					VibrationManager.Vibrate(80);
				}
				StaticInterop.FireVibrateMe();
			}
			AI_SoundEffect.soundPlay=true;
			int a=int.Parse(proccessName[0]);
			if(a==AI_ScoreSystem.lastnote+1){
				AI_ScoreSystem.combo++;
			}else{
				AI_ScoreSystem.combo=1;// 重新累積combo
			}
	}
	void windowsVivrate(){
	}
}
