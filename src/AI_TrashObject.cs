/*
 * Spawned obstacles last 2 s. Those named television or can orbit the world origin at 29.0625
 * degrees per second and sink 1.9375 units per second in local space, frozen while paused.
 * Touching an object named life costs one life.
 */
using UnityEngine;

public class AI_TrashObject : MonoBehaviour {

    void Start () {
        Invoke("DeletObject", 2);
    }
	
	void Update () {
        if (name == "television" || name == "can") {
            if (!AI_GUIpauseMenu.isPause) {
                transform.RotateAround(Vector3.zero, Vector3.up, 29.0625f * Time.deltaTime);
                transform.Translate(new Vector3(0, -1.9375f * Time.deltaTime, 0));
            } else {
                transform.RotateAround(Vector3.zero, Vector3.up, 0 * Time.deltaTime);
                transform.Translate(new Vector3(0, 0 * Time.deltaTime, 0));
            }
        }        
	}

    void DeletObject() {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other){
        if (other.gameObject.name == "life") {
            AI_ScoreSystem.life--;
        }
    }
}
