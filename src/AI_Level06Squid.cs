/*
 * Plays the squid's head and hand animations from the static squidState, which F1 to F5 set here.
 * Update compares it with the previous frame's value and starts cross-fades only when it changes.
 */
using UnityEngine;

public class AI_Level06Squid : MonoBehaviour
{
	public GameObject RHand;
	public GameObject LHand;
	/// <summary>
	/// Starts at 0 while squidState starts at 1, so the first Update plays the state 1 clips.
	/// </summary>
	private int oldState;
	
	public static int squidState = 1;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		if (Input.GetKeyDown(KeyCode.F5))
		{
			squidState = 5;
		}
		if (Input.GetKeyDown(KeyCode.F4))
		{
			squidState = 4;
		}
		if (Input.GetKeyDown(KeyCode.F3))
		{
			squidState = 3;
		}
		if (Input.GetKeyDown(KeyCode.F2))
		{
			squidState = 2;
		}
		// Checked last, so F1 wins when several keys go down in one frame.
		if (Input.GetKeyDown(KeyCode.F1))
		{
			squidState = 1;
			
		}
		if(oldState != squidState)
		{
			switch(squidState)
			{
			case 1:
				animation.CrossFade("SquidHead",1);
				RHand.animation.CrossFade("SquidRHand",1);
				LHand.animation.CrossFade("SquidLHand",1);
				break;
			case 2:
				animation.CrossFade("SquidRushingHead",1);
				RHand.animation.CrossFade("SquidRushingRHand",1);
				LHand.animation.CrossFade("SquidRushingLHand",1);
				
				break;
			case 3:
				animation.CrossFade("SquidDrivingHead",1);
				RHand.animation.CrossFade("SquidDrivingRHand",1);
				LHand.animation.CrossFade("SquidDrivingLHand",1);
				break;
			case 4:
				// This is a quick fade into one clip, with a queued return to idle. squidState
				// stays 4, so pressing F4 again does nothing.
				animation.CrossFade("nSquidOPHead",0.1f);
				animation.CrossFadeQueued("SquidHead",2f);
				RHand.animation.CrossFade("nSquidOPRHand",0.1f);
				RHand.animation.CrossFadeQueued("SquidRHand",2f);
				LHand.animation.CrossFade("nSquidOPLHand",0.1f);
				LHand.animation.CrossFadeQueued("SquidLHand",2f);
				break;
			case 5:	
				animation.CrossFade("SquidDrivingHeadRev",1);
				RHand.animation.CrossFade("SquidDrivingRHandRev",1);
				LHand.animation.CrossFade("SquidDrivingLHandRev",1);
				break;
			}
		}
		oldState = squidState;
	}
}
