using UnityEngine;

/// <summary>
/// Floor piece that slides back along z when touched, relative to its current position.
/// </summary>
public class AI_Level06TrashFloor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.collider.name == "HitFloor")
		{
			// A HitFloor contact pushes it 5.5 back, and the girl pushes it 0.5 back, each over
			// 0.5 s.
			iTween.MoveAdd(this.gameObject, iTween.Hash("z",-5.5, "time",0.5f));
		}
		else if(other.collider.name == "girl")
		{
			iTween.MoveAdd(this.gameObject, iTween.Hash("z",-0.5, "time",0.5f));
		}
	}
}
