/*
 * One trigger behaviour has three roles, chosen by the object name AI_noteCreater gives it, and
 * each reacts only to the object named girl. An ink trigger attaches a squid-leg effect to the
 * main camera; 0.7 s later it raises all three ink flags that AI_Level02 reads and destroys
 * itself. Television and can creators move 6 units up and swing 90 degrees about the world
 * vertical axis. They then spawn their obstacle under notes with the name AI_TrashObject tests,
 * and destroy themselves at once.
 */
using UnityEngine;

public class AI_inkTrigger : MonoBehaviour {
    public GameObject can;
    public GameObject television;
    public GameObject SquidLegink;
    GameObject temp;
    public Transform notes;
    int name;
	void Start () {
	
	}
	
	void Update () {
	
	}

    void WaitAnimation() {
        AI_Level02.inkState1 = true;
        AI_Level02.inkState2 = true;
        AI_Level02.inkState3 = true;
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other) {
        if (other.name == "girl" && gameObject.name == "ink") {
            temp = Instantiate(SquidLegink, new Vector3(transform.position.x, transform.position.y, transform.position.z), SquidLegink.transform.rotation) as GameObject;
            temp.name = "inkLeg";
            temp.transform.parent = Camera.main.transform;
            // A fixed pose in camera space, so the effect moves with the view.
            temp.transform.localPosition = new Vector3(-40, 0.7476f, 15);
            temp.transform.localRotation = Quaternion.Euler(270, 75, 0);
            Invoke("WaitAnimation", 0.7f);
        } else if (other.name == "girl" && gameObject.name == "televisionCreater") {
            transform.position = new Vector3(transform.position.x, transform.position.y + 6, transform.position.z);
            transform.RotateAround(Vector3.zero, Vector3.up, -90f);
            temp = Instantiate(television, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
            temp.name = "television";
            temp.transform.parent = notes;
            Destroy(gameObject);
        } else if (other.name == "girl" && gameObject.name == "canCreater") {
            transform.position = new Vector3(transform.position.x, transform.position.y + 6, transform.position.z);
            transform.RotateAround(Vector3.zero, Vector3.up, -90f);
            temp = Instantiate(can, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
            temp.name = "can";
            temp.transform.parent = notes;
            Destroy(gameObject);
        }
    }
}
