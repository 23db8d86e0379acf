using UnityEngine;


/// <summary>
/// Holds waypoints so the path can be seen in the editor.
/// </summary>
public class AI_MapPath : MonoBehaviour {
	public Transform[] path;
	public GameObject tag;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

#region iTween
	void OnDrawGizmos () {
	
		// Editor-only preview of the path.
		iTween.DrawPath(path, Color.red);	
	
	}
#endregion
}
