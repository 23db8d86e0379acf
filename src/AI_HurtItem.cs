/*
 * A harmful object: touching the life collider costs one life. An object named Hitter does so and
 * then hides itself, and it also hides itself 0.2 seconds after each enable.
 */
using UnityEngine;

public class AI_HurtItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		if(this.gameObject.name=="Hitter"){
		Invoke("DeActive",0.2f);}	
	}
	// Update is called once per frame
	void Update () {
		
	}
	void DeActive(){
		this.gameObject.SetActive(false);
	}
	void OnTriggerEnter(Collider other){
		if(other.name=="life" && this.gameObject.name=="Hitter" ){ AI_ScoreSystem.life -= 1;
			this.gameObject.SetActive(false);
			
		}else if(other.name == "life"){
			AI_ScoreSystem.life -= 1;
			Destroy(this.collider);	
		}
	}
}
