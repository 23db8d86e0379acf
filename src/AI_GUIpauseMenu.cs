/*
 * Slides the pause-menu and help-screen pieces on and off screen with iTween. One copy of the
 * script sits on each piece, and the piece's GameObject name selects what that copy does. Three
 * static fields, isPause, isHelp and helpmenustate, are shared by all copies and set from
 * elsewhere. Each copy keeps its own last-seen values, so a change starts one set of tweens per
 * copy on its next Update. Start also moves the pause buttons aside and sets their texture scale
 * and offset.
 */
using UnityEngine;

public class AI_GUIpauseMenu : MonoBehaviour {
	
	/// <summary>
	/// Shared by every instance; each instance picks up a change on its next Update.
	/// </summary>
	public static bool isPause = false;
	public static bool isHelp = false;
	
	string objname;
	
	bool oldPause = false;
	bool oldHelp = false;
	
	
	/// <summary>
	/// Help page from 1 to 3; each later page moves the Help object 4 local units further left. Any
	/// other value leaves it where it is.
	/// </summary>
	public static int helpmenustate = 1;
	private int oldhelpmenustate = 1;
	
	void Start () 
	{	
		objname = gameObject.name;
		
		switch (objname)
		{
		case "pauseBotton":
			// pauseBotton keeps its position, while the other four named buttons start 5 units
			// further right in x. Names not listed here, such as pauseBG, are left untouched.
			transform.position = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
			break;
		case "pauseResume":
			transform.position = new Vector3 (transform.position.x+5,transform.position.y,transform.position.z);
			break;
		case "pauseRestart":
			transform.position = new Vector3 (transform.position.x+5,transform.position.y,transform.position.z);
			break;
		case "pauseHelp":
			transform.position = new Vector3 (transform.position.x+5,transform.position.y,transform.position.z);
			break;
		case "pauseMenu":
			transform.position = new Vector3 (transform.position.x+5,transform.position.y,transform.position.z);
			break;
		}
		
		
		switch(objname)
		{
		case "pauseBotton":
			renderer.material.SetTextureScale("_MainTex",new Vector2(1,1));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));
			break;
		case "pauseResume":
			renderer.material.SetTextureScale("_MainTex",new Vector2(1,1));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.005f,0));
			break;
		case "pauseHelp":
			renderer.material.SetTextureScale("_MainTex",new Vector2(1,1));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.005f,0));
			break;
		case "pauseMenu":
			renderer.material.SetTextureScale("_MainTex",new Vector2(1,1));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.005f,0));
		break;
		
		case "pauseRestart":
			renderer.material.SetTextureScale("_MainTex",new Vector2(1,1));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.005f,0));
		break;
		}
		
	}
	
	void Update () 
	{	
		// Tweens start only in a frame where a shared value differs from this instance's copy, so
		// a running tween is not restarted every frame.
		if(isPause != oldPause || isHelp != oldHelp || oldhelpmenustate != helpmenustate)
		{
			if(isPause && !isHelp)
			{
				switch (objname)
				{
				case "pauseBotton":
					// ignoretimescale lets these tweens run even when Time.timeScale is zero. Only
					// x is given, so y and z stay as they are.
					iTween.MoveTo(gameObject,iTween.Hash("x",2.85f,"time",1,"ignoretimescale",true));
					break;
				case "pauseBG":
					iTween.ColorTo(gameObject,iTween.Hash("a",1,"time",1,"ignoretimescale",true));
					break;
				case "pauseResume":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.19f,"time",1,"ignoretimescale",true));
					break;
				case "pauseRestart":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.27f,"time",1,"ignoretimescale",true));
					break;
				case "pauseHelp":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.27f,"time",1,"ignoretimescale",true));
					break;
				case "pauseMenu":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.27f,"time",1,"ignoretimescale",true));
					break;
				}
			}
			
			// When not paused, the buttons go back to their outer x and pauseBG fades to
			// transparent. If isHelp is also true, the help branch below runs as well and sends
			// the pause buttons to the same x values.
			if(!isPause)
			{
				switch (objname)
				{
				case "pauseBotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.85f,"time",1,"ignoretimescale",true));
					break;
				case "pauseBG":
					iTween.ColorTo(gameObject,iTween.Hash("a",0,"time",1,"ignoretimescale",true));
					break;
				case "pauseResume":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.1f,"time",1,"ignoretimescale",true));
					break;
				case "pauseRestart":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;
				case "pauseHelp":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;
				case "pauseMenu":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;
				}
			}
			
			// With help open, the pause buttons slide out while Help, Nextbotton and Xbotton move
			// in. pauseBG is not changed here, so it keeps the alpha it already has. Example:
			// helpmenustate 2 moves Help to local x -4 over two seconds.
			if(isHelp)
			{
				switch (objname)
				{
				case "Help":
					if(helpmenustate == 1)
					{
						iTween.MoveTo(gameObject,iTween.Hash("x",0f,"time",2,"islocal",true,"ignoretimescale",true));	
					}
					else if(helpmenustate == 2)
					{
						iTween.MoveTo(gameObject,iTween.Hash("x",-4f,"time",2,"islocal",true,"ignoretimescale",true));	
					}
					else if(helpmenustate == 3)
					{
						iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",2,"islocal",true,"ignoretimescale",true));
					}
					break;
				case "Nextbotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",0.19f,"time",2,"islocal",true,"ignoretimescale",true));
					break;
				case "Xbotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",-0.35f,"time",2,"islocal",true,"ignoretimescale",true));
					break;
				case "pauseBotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",1.85f,"time",1,"ignoretimescale",true));
					break;
				case "pauseResume":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.1f,"time",1,"ignoretimescale",true));
					break;
				case "pauseRestart":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;
				case "pauseHelp":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;
				case "pauseMenu":
					iTween.MoveTo(gameObject,iTween.Hash("x",6.25f,"time",1,"ignoretimescale",true));
					break;	
				}
			}
			else if(!isHelp)
			{
				// With help closed, all three help pieces go to local x 4.
				switch (objname)
				{
				case "Help":
					iTween.MoveTo(gameObject,iTween.Hash("x",4f,"time",2,"islocal",true,"ignoretimescale",true));
					break;
				case "Nextbotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",4f,"time",2,"islocal",true,"ignoretimescale",true));
					break;
				case "Xbotton":
					iTween.MoveTo(gameObject,iTween.Hash("x",4f,"time",2,"islocal",true,"ignoretimescale",true));
					break;
				}
			}
		}
		
		// The copies are refreshed every frame after the checks, so the next frame compares
		// against this frame's values.
		oldPause = isPause;
		oldHelp = isHelp;
		
		oldhelpmenustate = helpmenustate;
	}

}
