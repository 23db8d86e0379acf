using UnityEngine;

public class AI_Level03Ending : MonoBehaviour {

	public GameObject player;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other){
		
		// An empty hash gives iTween no target, so the player gets no movement from it.
		iTween.MoveTo(player,iTween.Hash());
	}
}
