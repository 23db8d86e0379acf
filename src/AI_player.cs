using UnityEngine;

/// <summary>
/// Flags for the move, jump and attack hints that AI_GUITeach shows.
/// </summary>
public class AI_player : MonoBehaviour {
	public static bool teachMove;
	public static bool teachJump;
	public static bool teachAttack;
}
