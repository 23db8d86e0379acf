/*
 * Acts as a trigger volume whose behaviour is picked by its own GameObject name, read in Start.
 * When an object named "girl" enters, BlofishTrigger or HitFloorTrigger spawns the blofish prefab
 * under notes and destroys the trigger. SquidTypeChanger instead moves SquidHead and steps
 * AI_Level06Squid.squidState through timed Invoke calls.
 */
using UnityEngine;

public class AI_Level06Creater : MonoBehaviour {
	
	private string objname;
	public GameObject blofish;
	private GameObject temp;
	public Transform notes;
	int name;
	public Transform bornPosition;
	public GameObject waterFlow;
	
	// Use this for initialization
	void Start () {
		objname=gameObject.name;
	}
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider other){
		switch(objname){
		case "BlofishTrigger":
			if(other.name=="girl"){
				// The spawned fish faces 70 degrees beyond bornPosition's yaw, and a water flow
				// appears 1 unit above it.
				temp=Instantiate(blofish,bornPosition.position,Quaternion.Euler(0,bornPosition.eulerAngles.y+70,0))as GameObject;
				Instantiate(waterFlow,new Vector3(bornPosition.position.x,bornPosition.position.y+1f,bornPosition.position.z),Quaternion.Euler(90,0,0));
				temp.name="blofish";
				temp.transform.parent=notes;
				Destroy(gameObject);
			}
			break;
		case "HitFloorTrigger":
			if(other.name=="girl"){
				// This variant spawns 2.1 units below bornPosition, turned -90 degrees in yaw.
				temp=Instantiate(blofish,new Vector3(bornPosition.position.x,bornPosition.position.y-2.1f,bornPosition.transform.position.z),
					Quaternion.Euler(0,bornPosition.eulerAngles.y-90,0))as GameObject;
				temp.name="HitFloor";
				temp.transform.parent=notes;
				Destroy(gameObject);
			}
			break;
		case "SquidTypeChanger":
			if(other.name=="girl"){
				temp=GameObject.Find("SquidHead");
				AI_Level06Squid.squidState=2;
				iTween.MoveTo(temp,iTween.Hash("x",-45,"y",-3.5,"z",35,"time",1f,"islocal",true));
				// squidState becomes 2 at once, 3 at 2 s, 5 at 4.4 s and 1 at 6.1 s, with head
				// moves at 0 s and 3.4 s.
				Invoke("changeSquid",2f);
				Invoke("move",3.4f);
			}
			break;
		}
	}
	void changeSquid(){
		AI_Level06Squid.squidState=3;
	}
	void move(){
		// temp still holds SquidHead, found when the trigger fired.
		iTween.MoveTo(temp,iTween.Hash("x",-65,"y",-3.5,"z",68,"time",1f,"islocal",true));
		Invoke("changeSquid2",1);
	}
	void changeSquid2(){
		AI_Level06Squid.squidState=5;
		Invoke("changeSquid3",1.7f);
	}
	void changeSquid3(){
		AI_Level06Squid.squidState=1;
	}
	void ending(){
		// Spawns a water flow 10 units along x and 4 above bornPosition, rotated -90 degrees about
		// x.
		Instantiate(waterFlow,new Vector3(bornPosition.position.x+10f,bornPosition.position.y+4f,bornPosition.position.z),Quaternion.Euler(-90,0,0));
	}
}
