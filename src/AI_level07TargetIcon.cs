/*
 * Holds a GuiCamera transform reference assigned in the inspector.
 */
using UnityEngine;

public class AI_level07TargetIcon : MonoBehaviour {
	public Transform GuiCamera;//呼叫GUI Cemara
	
	void Start () {
	}
	void Update () {
	}
	void targeticon()
	{
	}
}
