/*
 * When an object named "girl" enters this trigger, spawns a squid parented under notes, then
 * destroys itself.
 */
using UnityEngine;

public class AI_squidCreater : MonoBehaviour {
	
	public GameObject squid;
	private GameObject temp;
	public Transform notes;
	int name = 0;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "girl") {

			// The squid sits on the world's vertical axis (x and z zero), 16 units below this
			// trigger.
			temp = Instantiate(squid
		                          ,new Vector3(0, transform.position.y-16, 0)
		                   		  ,transform.rotation) as GameObject;
			temp.name = "squid";
			temp.transform.parent = notes;
			Destroy(gameObject);
		}
	}

}
