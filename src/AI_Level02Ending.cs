using UnityEngine;

public class AI_Level02Ending : MonoBehaviour {

	void Start () {}
	
	void Update () {}

    /// <summary>
    /// Any trigger entry loads the results 1.5 seconds later.
    /// </summary>
    void OnTriggerEnter() {
        Invoke("Level02Result", 1.5f);
    }

    void Level02Result() {
        Application.LoadLevel("Result");
    }
}
