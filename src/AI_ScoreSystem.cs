using UnityEngine;

/// <summary>
/// The run's score state, shared by the levels, the notes and items, the HUD and the Result
/// screen, and the save of a cleared level's record.
/// </summary>
public class AI_ScoreSystem : MonoBehaviour {
	public static int score;
	public static int combo;
	public static int maxcombo;
	public static int notescore;
	public static int hitscore;
	public static int notecount;
	public static int hitcount;
	public static int reach;
	public static int life = 3;
	public static int notesum;
	/// <summary>
	/// Number of the last note scored; notes are numbered across levels.
	/// </summary>
	public static int lastnote;
	/// <summary>
	/// Hit sound chosen in the settings, 0 to 9.
	/// </summary>
	public static int id;
	public static bool Vibrate;

	/// <summary>
	/// Saves the record of the level just cleared under its scene name, ranked as the ending ranks
	/// its run but against the level's notesum; easy mode keys are prefixed "Easy".
	/// </summary>
	public static void SaveRecord(){
		float f = maxcombo / (float)notesum ;
		int n = score % 100 ;
		int complete1 = f > 0.4 ? 3 : f > 0.3 ? 2 : f > 0.2 ? 1 : 0 ;
		int complete2 = n > 90 ? 3 : n > 85 ? 2 : n > 80 ? 1 : 0 ;
		int total = complete1 + complete2 ;
		string rank = total > 4 ? "s" : total >= 3 ? "a" : total == 2 ? "b" : "c" ;
		string nowLevel = Application.loadedLevelName ;
		string key = (PlayerPrefs.GetInt("isHard") == 1 ? "" : "Easy") + nowLevel ;
		PlayerPrefs.SetInt( key + "Score" , score );
		PlayerPrefs.SetInt( key + "Combo" , maxcombo );
		PlayerPrefs.SetInt( key + "Reach" , reach );
		PlayerPrefs.SetString( key + "Rank" , rank );
		PlayerPrefs.SetString( "lastLevel" , nowLevel );
	}
}
