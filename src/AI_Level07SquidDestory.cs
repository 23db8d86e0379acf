/*
 * Destroys its own GameObject ten seconds after Start.
 */
using UnityEngine;

public class AI_Level07SquidDestory : MonoBehaviour {
	void Start () {
		Invoke("SelfKill",10);//飛行腳自我毀滅
	}
	
	void Update () {
	}
	void SelfKill(){
		Destroy(gameObject);
	}
}
