/*
 * Each frame, three hint objects slide on their local y axis to follow three static flags on
 * AI_player: a set flag eases its object to y 0 and a cleared flag eases it to y 2, both over two
 * seconds.
 */
using UnityEngine;

public class AI_GUITeach : MonoBehaviour
{
    private string objname;
    public GameObject move, jump, attack;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
        // MoveUpdate runs every frame, so if a flag flips partway through a slide, the object
        // turns toward its new target.
        if(AI_player.teachMove)
        {
            iTween.MoveUpdate(move, iTween.Hash("y", 0f, "time", 2,"easetype",
                    iTween.EaseType.easeOutCirc, "islocal", true));
        }
        else
        {
            iTween.MoveUpdate(move, iTween.Hash("y", 2f, "time", 2, "easetype",
                    iTween.EaseType.easeOutCirc, "islocal", true));
        }
        if(AI_player.teachJump)
        {
            iTween.MoveUpdate(jump, iTween.Hash("y", 0f, "time", 2, "easetype",
                    iTween.EaseType.easeOutCirc ,"islocal", true));
        }
        else
        {
            iTween.MoveUpdate(jump, iTween.Hash("y", 2f, "time", 2, "easetype",
        iTween.EaseType.easeOutCirc, "islocal", true));
        }
        if (AI_player.teachAttack)
        {
            iTween.MoveUpdate(attack, iTween.Hash("y", 0f, "time", 2, "easetype",
                    iTween.EaseType.easeOutCirc, "islocal", true));
        }
        else
        {
            iTween.MoveUpdate(attack, iTween.Hash("y", 2f, "time", 2, "easetype",
                    iTween.EaseType.easeOutCirc, "islocal", true));
        }
	}
}
