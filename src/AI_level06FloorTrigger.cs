/*
 * On any trigger entry, a collider named girl is moved to rebornCreate and loses a life. Downward
 * 15-unit raycasts from C, then L, then R set AI_Level06.state to 2, 1 or 3 for the first hit.
 */
using UnityEngine;

public class AI_level06FloorTrigger : MonoBehaviour
{



	RaycastHit hit;
	public Transform rebornCreate;
	public Transform rebornL;
	public Transform rebornR;
	public Transform rebornC;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	    void OnTriggerEnter (Collider other)
	    {
		if (other.name == "girl"){
			other.transform.position = rebornCreate.position;
			AI_ScoreSystem.life--;
		}
		if (Physics.Raycast(rebornC.position,-Vector3.up,out hit,15))
			AI_Level06.state = 2;
		else if (Physics.Raycast(rebornL.position,-Vector3.up,out hit,15))
			AI_Level06.state = 1;
		else if (Physics.Raycast(rebornR.position,-Vector3.up,out hit,15))
			AI_Level06.state = 3;
	    }

}
