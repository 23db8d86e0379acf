/*
 * Every tenth frame, hides each object tagged SquidLeg while its y is below 0 and shows it again
 * once y is 0 or above.
 */
using UnityEngine;

public class AI_Level07SquidLegs : MonoBehaviour {
	public GameObject leg;//隱藏在範圍下面的烏賊腳
	GameObject[] legs;
	int i=0;
	
	void Start () {
		legs=GameObject.FindGameObjectsWithTag("SquidLeg");
	}
	void Update () {
		for(i=0;i<legs.Length;i++){
			if(Time.frameCount%10==0){
				if(legs[i].transform.position.y<0){
					legs[i].SetActive(false);//掉到螢幕以外的腳隱藏
				}else{
					legs[i].SetActive(true);//取消隱藏
				}
			}
		}
	}
}
