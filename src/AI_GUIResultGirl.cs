/*
 * Sets up the result screen once at start: while AI_ScoreSystem.life is above zero it plays Win,
 * puts face[0] on the girl's second material and shows win; otherwise it plays Lose, uses face[1]
 * and shows cry and lose.
 */
using UnityEngine;

public class AI_GUIResultGirl : MonoBehaviour {
	public Texture[] face;
	private string rank;
	private GameObject girl;
	public GameObject cry;
	public GameObject win;
	public GameObject lose;
	// Use this for initialization
	void Start () {
		girl = GameObject.Find("Object010");
		
		GetScore();
		
		if(rank=="x"){
			this.gameObject.animation.CrossFade("Lose" , 0.1f);	
			girl.renderer.materials[1].SetTexture ("_MainTex", face[1] );
			cry.SetActive(true);
			lose.SetActive(true);
		}else{
			this.gameObject.animation.CrossFade("Win" , 0.1f);
			girl.renderer.materials[1].SetTexture ("_MainTex", face[0] );
			win.SetActive(true);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void GetScore(){
		if(AI_ScoreSystem.life>0){
		rank="y";}
		else{rank="x";}
	}
}
