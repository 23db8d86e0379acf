/*
 * Activates the first AI_MapLevel.levelproccess entries of buttons at start, and again on any
 * frame where that count has changed since the last frame.
 */
using UnityEngine;

public class AI_MapButton : MonoBehaviour {
	public GameObject[] buttons;

	// Use this for initialization
	int oldlevelstate;
	void Start () {
		oldlevelstate = AI_MapLevel.levelproccess;
		for (int i = 0; i < AI_MapLevel.levelproccess;i++) {
			buttons[i].SetActive(true);
				}
	
	}
	
	// Update is called once per frame
	void Update () {
		if(oldlevelstate != AI_MapLevel.levelproccess)
		{
			for (int i = 0; i < AI_MapLevel.levelproccess;i++) {
				buttons[i].SetActive(true);
			}
		}
		oldlevelstate = AI_MapLevel.levelproccess;
	
	}
}
