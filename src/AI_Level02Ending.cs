/*
 * Trigger entry sets the ending flag, then after 1.5 s saves the record and loads Result.
 */
using UnityEngine;

public class AI_Level02Ending : MonoBehaviour {

	void Start () {}
	
	void Update () {}

    void OnTriggerEnter() {
        AI_Level02.ending = true;
        Invoke("Level02Result", 1.5f);
    }

    void Level02Result() {
        AI_ScoreSystem.SaveRecord();
        Application.LoadLevel("Result");
    }
}
