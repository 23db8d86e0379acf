/*
 * Scrolls this object upward, faster while the mouse button is held. Once its local y passes 5, it
 * leaves the scene: from "Start" it raises saved progress to at least 2 and loads the map through
 * "Loading", and from any other scene it loads "Credit".
 */
using UnityEngine;

public class AI_Story : MonoBehaviour {
	private int levelstate;
	// Use this for initialization
	void Start () {
		levelstate = PlayerPrefs.GetInt("levelproccess");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0))
		{
			transform.Translate(0,1*Time.deltaTime,0);
		}
		else
		{
			transform.Translate(0,0.2f*Time.deltaTime,0);
		}
		if(transform.localPosition.y > 5)
		{
            if(Application.loadedLevelName == "Start")
            {
                Back();
            }
            else
            {
			    Application.LoadLevel("Credit");
            }
			
		}
	}
	void Back()
	{
		if(levelstate <=1)
		{
			PlayerPrefs.SetInt("levelproccess",2);
		}
		AI_GUImapPath.tagstate = 2;
		AI_Loading.ToLoad="Map";
		Application.LoadLevel("Loading");
	}
}
