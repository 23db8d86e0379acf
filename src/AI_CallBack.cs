/*
 * When the object is created, it starts an effect chosen by its tag. A Hit object fades its alpha
 * to zero over 0.6 s. A FeedBack object faces the main camera while it scales, spins and fades.
 * Both kinds are destroyed after one second.
 */
using UnityEngine;

public class AI_CallBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(gameObject.tag == "Hit") {
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "time", 0.6f));
		Destroy(gameObject, 1f);
		}
		if(gameObject.tag == "FeedBack") {
			GameObject mainCamera = GameObject.Find("Main Camera");
			transform.LookAt (mainCamera.transform.position);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 3, "y", 3, "time", 1f));
			iTween.RotateTo(gameObject, iTween.Hash("z", 500f, "time", 1f));
			iTween.ColorTo(gameObject, iTween.Hash("a", 0, "time", 0.4f));
		Destroy(gameObject, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
