using UnityEngine;

/// <summary>
/// Holds Level03's items by number, so a struck item can empty its slot, and keeps the run's score.
/// </summary>
public class AI_Level03 : MonoBehaviour {
	public static GameObject[] child;

	/// <summary>
	/// The items under Notes are named "0" to n-1; child[i] is "Notes/i". The run starts afresh,
	/// as AI_Level02.SetScoreZero starts it, with one note per item.
	/// </summary>
	void Start () {
		child = new GameObject[GameObject.Find("Notes").transform.childCount];
		for (int i = 0; i < child.Length; i++) {
			child[i] = GameObject.Find("Notes/" + i);
		}
		AI_ScoreSystem.score = AI_ScoreSystem.combo = AI_ScoreSystem.maxcombo = AI_ScoreSystem.reach = 0;
		AI_ScoreSystem.notescore = AI_ScoreSystem.hitscore = AI_ScoreSystem.notecount = AI_ScoreSystem.hitcount = 0;
		AI_ScoreSystem.life = 3;
		AI_ScoreSystem.notesum = child.Length;
	}

	/// <summary>
	/// As AI_Level02.ScoreSystem, with reach the share of the items in percent; life 0 loads Result.
	/// </summary>
	void Update () {
		AI_ScoreSystem.reach = (AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) * 100 / AI_ScoreSystem.notesum;
		AI_ScoreSystem.score = AI_ScoreSystem.notescore + AI_ScoreSystem.hitscore + (AI_ScoreSystem.maxcombo * 200) + AI_ScoreSystem.reach;
		if (AI_ScoreSystem.combo > AI_ScoreSystem.maxcombo) {
			AI_ScoreSystem.maxcombo = AI_ScoreSystem.combo;
		}
		if (AI_ScoreSystem.life == 0) {
			Application.LoadLevel("Result");
		}
	}
}
