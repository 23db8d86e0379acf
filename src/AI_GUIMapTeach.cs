/*
 * Shows or hides a tutorial panel from two static flags that other scripts can set: isHelp toggles
 * the panel and helpmenustate picks the page. Start turns help on for saved level progress 0 or 1.
 * Update replays the iTween moves only when a flag differs from the previous frame. Every tween
 * ignores time scale, so it runs while the game is paused.
 */
using UnityEngine;

public class AI_GUIMapTeach : MonoBehaviour {
	
	public GameObject Teach;
	public GameObject Teach_Next;
	public GameObject Teach_X;
	public static bool isHelp;
	public GameObject pauseBG;
	/// <summary>
	/// These hold the previous frame's flags. They start as false and 0, so the first Update after
	/// Start repeats Start's tweens unless helpmenustate is 0.
	/// </summary>
	bool oldstate;
	int oldhelpstate;

	public static int level;
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so a first run also shows help.
		level = PlayerPrefs.GetInt("levelproccess");
		if(level ==  1 || level == 0)
		{
			isHelp = true;
		}
		else {
			isHelp = false;	
		}
		
		helpmenustate = 1;		
		
		if (isHelp) {	
			pauseBG.SetActive(true);
			pauseBG.renderer.material.color = new Color(1,1,1,1);
			iTween.MoveTo (Teach_Next, iTween.Hash ("x", 0.2f, "time", 1f, "islocal", true, "ignoretimescale", true));
			iTween.MoveTo (Teach_X, iTween.Hash ("x", -0.4f, "time", 1f, "islocal", true, "ignoretimescale", true));
			// Pages sit 3 units apart, from local x 0 on page 1 to -9 on page 4, so Teach slides
			// like a strip. Values outside 1–4 move nothing.
			switch (helpmenustate) {
			case 1:
				iTween.MoveTo (Teach, iTween.Hash ("x", 0, "time", 1f, "islocal", true, "ignoretimescale", true));
				break;
			case 2:
				iTween.MoveTo (Teach, iTween.Hash ("x", -3f, "time", 1f, "islocal", true, "ignoretimescale", true));
				break;
			case 3:
				iTween.MoveTo (Teach, iTween.Hash ("x", -6f, "time", 1f, "islocal", true, "ignoretimescale", true));
				break;
			case 4:
				iTween.MoveTo (Teach, iTween.Hash ("x", -9f, "time", 1f, "islocal", true, "ignoretimescale", true));
				break;
			}
			
		} else {
			pauseBG.renderer.material.color = new Color(1,1,1,0);
			pauseBG.SetActive(false);
			iTween.MoveTo (Teach_Next, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
			iTween.MoveTo (Teach_X, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
			iTween.MoveTo (Teach, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
		}		
	}
	public static int helpmenustate = 1;
	// Update is called once per frame
	void Update () {
		
		 	if(oldstate!=isHelp||oldhelpstate!=helpmenustate) 
			{	
				if(isHelp) {
					pauseBG.SetActive(true);
					pauseBG.renderer.material.color = new Color(1,1,1,1);
				iTween.MoveTo (Teach_Next, iTween.Hash ("x", 0.2f, "time", 1f, "islocal", true, "ignoretimescale", true));
				iTween.MoveTo (Teach_X, iTween.Hash ("x", -0.4f, "time", 1f, "islocal", true, "ignoretimescale", true));
				 switch(helpmenustate) {
						case 1:
               			 iTween.MoveTo(Teach, iTween.Hash("x", 0, "time", 1f, "islocal", true, "ignoretimescale", true));
              			 break;
            			case 2:
                		iTween.MoveTo(Teach, iTween.Hash("x", -3f, "time", 1f, "islocal", true, "ignoretimescale", true));
               			 break;
            			case 3:
                		iTween.MoveTo(Teach, iTween.Hash("x", -6f, "time", 1f, "islocal", true, "ignoretimescale", true));
                		break;
              			case 4:
                		iTween.MoveTo(Teach, iTween.Hash("x", -9f, "time", 1f, "islocal", true, "ignoretimescale", true));
                		break;
					}
					
				} else {
					pauseBG.renderer.material.color = new Color(1,1,1,0);
					pauseBG.SetActive(false);
				iTween.MoveTo (Teach_Next, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
				iTween.MoveTo (Teach_X, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
				iTween.MoveTo (Teach, iTween.Hash ("x", 3f, "time", 1f, "islocal", true, "ignoretimescale", true));
				}
				
			}
		
		// Storing the flags after the check makes the tween block run once per change rather than
		// restarting the moves every frame.
		oldhelpstate = helpmenustate;
		oldstate = isHelp;
	}
}
