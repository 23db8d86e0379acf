/*
 * Removes life icons as the shared AI_ScoreSystem.life falls, each icon keyed by its name, "life1"
 * to "life5".
 */
using UnityEngine;

public class AI_GUIlife : MonoBehaviour {
	int life;
	private string objname;
	float x;
	
	
	void Start () {
		
		objname=this.gameObject.name;
		x=this.gameObject.transform.localPosition.x;
		
	}
	
	void Update () {
		life=AI_ScoreSystem.life;	
		// Icon n is destroyed once life drops below n; with life 3, icons 4 and 5 go.
		switch(objname)
			{
				case "life1":
				if(life<1){
					Destroy(this.gameObject);
				}
				break;
				case "life2":
				if(life<2){
					Destroy(this.gameObject);
				}
				break;
				case "life3":
				if(life<3){
					Destroy(this.gameObject);
				}
				break;
				case "life4":
				if(life<4){
					Destroy(this.gameObject);
				}
				break;
				case "life5":
				if(life<5){
					Destroy(this.gameObject);
				}
				break;
			}
			
	}
}
