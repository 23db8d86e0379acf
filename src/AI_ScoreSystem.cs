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
	/// Ranks the run: the best combo against the notes (combo 60 of 137 gives 0.438, which scores
	/// 3) and the last two digits of the score (12391 gives 91, which scores 3). The total runs
	/// 0..6: 5-6 gives s, 3-4 gives a, 2 gives b, and anything lower gives c.
	/// </summary>
	public static string Rank(int notes){
		float f = maxcombo / (float)notes ;
		int n = score % 100 ;
		int complete1 = f > 0.4 ? 3 : f > 0.3 ? 2 : f > 0.2 ? 1 : 0 ;
		int complete2 = n > 90 ? 3 : n > 85 ? 2 : n > 80 ? 1 : 0 ;
		int total = complete1 + complete2 ;
		return total > 4 ? "s" : total >= 3 ? "a" : total == 2 ? "b" : "c" ;
	}

	/// <summary>
	/// Keeps the run's score, called each frame: the note and hit scores, 200 per max combo, and
	/// the reach, the notes and hits over the divisor (100 notes and 43 hits over 1.43 add 100).
	/// The max combo follows the combo.
	/// </summary>
	public static void Tally(float divisor){
		reach = (int)((notecount + hitcount) / divisor) ;
		score = notescore + hitscore + maxcombo * 200 + reach ;
		if(combo > maxcombo){
			maxcombo = combo ;
		}
	}

	/// <summary>
	/// Saves the record of the level just cleared under its scene name, ranked against the level's
	/// notesum; easy mode keys are prefixed "Easy".
	/// </summary>
	public static void SaveRecord(){
		string rank = Rank(notesum) ;
		string nowLevel = Application.loadedLevelName ;
		string key = (PlayerPrefs.GetInt("isHard") == 1 ? "" : "Easy") + nowLevel ;
		PlayerPrefs.SetInt( key + "Score" , score );
		PlayerPrefs.SetInt( key + "Combo" , maxcombo );
		PlayerPrefs.SetInt( key + "Reach" , reach );
		PlayerPrefs.SetString( key + "Rank" , rank );
		PlayerPrefs.SetString( "lastLevel" , nowLevel );
	}
}
