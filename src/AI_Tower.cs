/*
 * Greys tower pieces by height. Pieces above 264 grey at once, and pieces between 240 and 264 fade
 * over 8 s once the player passes 240. Pieces below 240, and those already greyed, stop updating.
 */
using UnityEngine;

public class AI_Tower : MonoBehaviour {

    GameObject player;

	void Start () {

        player = GameObject.FindWithTag("Player");
        if (transform.position.y > 264) {
            renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
            enabled = false;
        } else if (transform.position.y < 240) {
            enabled = false;
        }        
	}

    void Update() {
        if (player.transform.position.y > 240) {
            iTween.ColorTo(this.gameObject, iTween.Hash("r", 0.8f, "g", 0.8f, "b", 0.8f, "time", 8, "easetype", iTween.EaseType.linear));
            enabled = false;
        }        
    }
}
