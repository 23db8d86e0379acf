using UnityEngine;

/// <summary>
/// Draws the dummys path in the editor scene view only.
/// </summary>
public class AI_Leveo04path : MonoBehaviour {
	public Transform[] dummys;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Needs every entry in dummys set, or drawing the path fails.
	/// </summary>
	void OnDrawGizmos()
	{
		iTween.DrawPath(dummys);	
	}
}
