using UnityEngine;

/// <summary>
/// Level07: shows the notes and markers that AI_Level07NoteCreater built as they come near the
/// camera, brings the ink splashes in while the ink flags are raised, and keeps the score.
/// </summary>
public class AI_Level07 : MonoBehaviour {
	public static GameObject[] child;
	public static GameObject[] Trigger;
	public static bool inkState1;
	public static bool inkState2;
	public static bool inkState3;
	public static bool state2D;
	public static bool moving;
	public static bool cameraMoving;
	public static bool ending;
	public GameObject[] inks;

	void Awake () {
		ending = false;
	}

	void Start () {
		inkState1 = false;
		inkState2 = false;
		inkState3 = false;
		InvokeRepeating("rendercheck", 1.0f, 1.0f);
	}

	void Update () {
		AI_Level02.inkState(inks, inkState1, inkState2, inkState3);
		// Level07 goes on from Level06's run, so it keeps the score as AI_Level06.ScoreSystem does.
		AI_ScoreSystem.Tally(1.43f);
	}

	/// <summary>
	/// Objects within 100 units of the camera are shown, farther ones hidden; empty slots and
	/// "space" placeholders are left alone.
	/// </summary>
	void rendercheck () {
		show(child);
		show(Trigger);
	}

	void show (GameObject[] objects) {
		for (int i = 0; i < objects.Length; i++) {
			if (objects[i] == null || objects[i].name == "space") {
				continue;
			}
			float sqrDistance = (Camera.mainCamera.transform.position - objects[i].transform.position).sqrMagnitude;
			if (sqrDistance > 10000f) {
				objects[i].SetActive(false);
			} else if (sqrDistance < 10000f) {
				objects[i].SetActive(true);
			}
		}
	}
}
