using UnityEngine;

/// <summary>
/// Holds Level03's items by number, so a struck item can empty its slot.
/// </summary>
public class AI_Level03 : MonoBehaviour {
	public static GameObject[] child;

	/// <summary>
	/// The items under Notes are named "0" to n-1; child[i] is "Notes/i".
	/// </summary>
	void Start () {
		child = new GameObject[GameObject.Find("Notes").transform.childCount];
		for (int i = 0; i < child.Length; i++) {
			child[i] = GameObject.Find("Notes/" + i);
		}
	}
}
