/*
 * When an object named "girl" enters this trigger, moves the trigger, spawns a television at its
 * new pose under notes, then destroys itself.
 */
using UnityEngine;

public class AI_teleCreater : MonoBehaviour {
	
	public GameObject tele;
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
			transform.position = new Vector3(transform.position.x, transform.position.y+9, transform.position.z);
			// RotateAround orbits the world origin, so this changes both the position and the
			// rotation, and the television copies both.
			transform.RotateAround(Vector3.zero, Vector3.up, -135);
			temp = Instantiate(tele
		                              ,new Vector3(transform.position.x, transform.position.y, transform.position.z)
		                              ,transform.rotation) as GameObject;
			temp.name = "television";
			temp.transform.parent = notes;
			Destroy(gameObject);
		}
	}
}
