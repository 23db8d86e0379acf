/*
 * Plays an ending sequence. Start fades a white plane from opaque to clear, wakes the squid and
 * girl at 0.4 s and shakes the first camera at 1.4 s. The later steps are separate methods, each
 * handing over to the next of four cameras with a new crossfaded clip. FadeOut whitens the screen
 * again, and Load saves the run's results to PlayerPrefs, then loads the Result scene after two
 * seconds.
 */
using UnityEngine;
using System.Collections;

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
	private string rank = string.Empty ;
	public AudioSource ed1 ;
	public AudioSource ed2 ;
	
	// Use this for initialization
	void Start () {
		// Alpha is forced to 1 first so the two-second fade always starts fully opaque.
		whitePlane.renderer.material.color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
		iTween.ColorTo( whitePlane , iTween.Hash("a", 0 , "time" , 2 , "easetype" , iTween.EaseType.linear ));
		Invoke("wakeObj" , 0.4f );
		Invoke("ShakeCamera",1.4f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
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
	
	void Load(){
		// The coroutine waits two seconds, so the saves below complete before the Result scene
		// begins loading.
		StartCoroutine("Level07Loading");
		// The ending's run is ranked against 137 notes.
		rank = AI_ScoreSystem.Rank( 137 ) ;
		
		
		// Keys are prefixed with the loaded scene name, so each level keeps its own score, combo,
		// reach and rank, and lastLevel stores that name under a fixed key.
		nowLevel = Application.loadedLevelName ;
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
