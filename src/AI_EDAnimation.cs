using UnityEngine;
using System.Collections;

/// <summary>
/// Ending cutscene. Start fades the white plane from opaque to clear over 2s, shows the actors at
/// 0.4s and shakes the camera at 1.4s.
/// </summary>
public class AI_EDAnimation : MonoBehaviour {
	
	public GameObject mCamera ;
	public GameObject mCamera2 ;
	public GameObject mCamera3 ;
	public GameObject mCamera4 ;
	public GameObject whitePlane ;
	
	public GameObject squid ;
	public GameObject squidR ;
	public GameObject squidL ;
	public GameObject girl ;
	public GameObject girlChild ;
	private string nowLevel = string.Empty ;
	private AsyncOperation Result ;
	private int complete1 ;
	private int complete2 ;
	private int score ;
	private int combo ;
	private string rank = string.Empty ;
	public AudioSource ed1 ;
	public AudioSource ed2 ;
	
	// Use this for initialization
	void Start () {
		whitePlane.renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
		iTween.ColorTo( whitePlane , iTween.Hash("a", 0 , "time" , 2 , "easetype" , iTween.EaseType.linear ));
		Invoke("wakeObj" , 0.4f );
		Invoke("ShakeCamera",1.4f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each switch activates the next camera before turning off the current one, so one camera is
	/// always on.
	/// </summary>
	void girlED02Change(){
		girlChild.animation.CrossFade("ED02Girl" , 0.1f );
		mCamera2.SetActive(true);
		mCamera.SetActive(false);
		ed1.Play();
	}
	
	void wakeObj(){
		squid.SetActive(true);
		girl.SetActive(true);
	}
	
	void ShakeCamera(){
		iTween.ShakePosition(mCamera , iTween.Hash("z" , 10 , "islocal" , true , "time" , 1.0f ));
	}
	
	void SquidED03change(){
		squidR.animation.CrossFade("SquidRHand" , 0.1f );
		squidL.animation.CrossFade("SquidLHand" , 0.1f );
		squid.animation.CrossFade("ED03Squid" , 0.1f );
		mCamera3.SetActive(true);
		mCamera2.SetActive(false);
	}
	
	void girlED04Change(){
		girlChild.animation.CrossFade("ED04Girl" , 0.1f );
		mCamera4.SetActive(true);
		mCamera3.SetActive(false);
	}
	
	void FadeOut(){
		iTween.ColorTo( whitePlane , iTween.Hash("a" , 1 , "time" , 1 , "easetype" , iTween.EaseType.linear ));
		ed2.Play();
	}
	
	/// <summary>
	/// The coroutine waits 2s before loading Result. The prefs below are written in this same call,
	/// before that load.
	/// </summary>
	void Load(){
		StartCoroutine("Level07Loading");
		score = AI_ScoreSystem.score ;
		combo = AI_ScoreSystem.maxcombo ;
		// 137.0f forces float division. Combo 60 gives 0.438, which scores 3.
		float f = combo / 137.0f ;
		// Only the last two digits of score count. For example, 12391 gives 91, which scores 3.
		int n = score % 100 ;
		
		if( f > 0.4 ){
			complete1 = 3 ;
		}else if( f > 0.3 ){
			complete1 = 2 ;
		}else if( f > 0.2 ){
			complete1 = 1 ;
		}else{
			complete1 = 0 ;
		}
		
		if( n > 90 ){
			complete2 = 3 ;
		}else if( n > 85 ){
			complete2 = 2 ;
		}else if( n > 80 ){
			complete2 = 1 ;
		}else{
			complete2 = 0 ;
		}
		
		// The total runs 0..6: 5-6 gives s, 3-4 gives a, 2 gives b, and anything lower gives c.
		int total = complete1 + complete2 ;
		
		if( total > 4 ){
			rank = "s" ;
		}else if( total == 3 || total == 4 ){
			rank = "a" ;
		}else if( total == 2 ){
			rank = "b" ;
		}else{
			rank = "c" ;
		}
		
		
		nowLevel = Application.loadedLevelName ;
		// Keys are prefixed with the scene name, so each scene stores its own last run,
		// overwriting the one before. lastLevel records which prefix was written.
		PlayerPrefs.SetInt( nowLevel + "Score" , AI_ScoreSystem.score );
		PlayerPrefs.SetInt( nowLevel + "Combo" , AI_ScoreSystem.maxcombo );
		PlayerPrefs.SetInt( nowLevel + "Reach" , AI_ScoreSystem.reach );
		PlayerPrefs.SetString( nowLevel + "Rank" , rank );
		PlayerPrefs.SetString( "lastLevel" , nowLevel );
	}
	
	IEnumerator Level07Loading(){
		yield return new WaitForSeconds(2);
		Result = Application.LoadLevelAsync("Result");
		yield return Result;
	}
}
