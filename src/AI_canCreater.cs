/*
 * When the object named girl enters, the spawner moves 9 units up and swings 135 degrees about the
 * world vertical axis. It then leaves an obstacle named can under notes at that spot and destroys
 * itself.
 */
using UnityEngine;

public class AI_canCreater : MonoBehaviour {
    public GameObject can;
    GameObject temp;
    public Transform notes;
    int name;
	void Start () {
	    	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        if (other.name == "girl") {
            transform.position = new Vector3(transform.position.x, transform.position.y + 9, transform.position.z);
            transform.RotateAround(Vector3.zero, Vector3.up, -135f);
            temp = Instantiate(can, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
            temp.name = "can";
            temp.transform.parent = notes;
            Destroy (gameObject);
        }
    }
}
