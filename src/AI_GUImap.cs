/*
 * Shows or hides each map object by the map state held in AI_GUImapPath.tagstate, and for the
 * states that show a level result it draws that level's saved score, combo and rank. Each frame,
 * Update calls Score. Score sets the material alpha of this object to 1 or 0 according to its
 * GameObject name and the current state. In states 3, 5, 7, 9 and 11, Score then loads values from
 * PlayerPrefs through GetScore or GetScoreEasy, chosen by AI_GUISetting.ishard. ChangeNumber then
 * splits the loaded values into decimal digits and picks sprite-sheet cells for objects named as
 * digit slots or rank letters.
 */
using UnityEngine;

/// <summary>
/// The same component sits on many objects, and each one acts only by the name cached in objname,
/// so one script drives the map markers, the digit slots and the rank letters alike.
/// </summary>
public class AI_GUImap	 : MonoBehaviour {

	/// <summary>
	/// Read once in Start, and every branch below compares against it, so renaming the GameObject
	/// after Start has no effect on what it shows.
	/// </summary>
	private string objname;
	/// <summary>
	/// Ones, tens and hundreds digits of combo, written by ChangeNumber and read by its combo
	/// branches.
	/// </summary>
	private int csingle;
	private int ctens;
	private int chundred;
	private int thou;
	private int Tthou;
	private int Hthou;
	/// <summary>
	/// Ones to hundred-thousands digits of score, written by ChangeNumber; the "Single" and "Ten"
	/// objects read ssingle and stens as well as the ScoreNumber objects.
	/// </summary>
	private int ssingle;
	private int stens;
	private int shundred;
	private int sthou;
	private int sTthou;
	private int sHthou;

	/// <summary>
	/// Filled by GetScore or GetScoreEasy; PlayerPrefs.GetInt returns 0 for a key that was never
	/// saved, so an unplayed level shows all zero digits.
	/// </summary>
	private int score;
	private int combo;
	private int reach;
	/// <summary>
	/// Starts empty, and PlayerPrefs.GetString also returns an empty string for an unsaved key; an
	/// empty rank matches none of the rank cases in ChangeNumber.
	/// </summary>
	private string rank = string.Empty;


	// Use this for initialization
	void Start () {
		// Cached here so the many name tests in Score and ChangeNumber do not fetch the name again
		// each frame.
		objname = gameObject.name;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so a change to AI_GUImapPath.tagstate made elsewhere shows on the next
		// frame, and in the score states PlayerPrefs is read again each frame.
		Score ();
	}

	/// <summary>
	/// Every case hides each object whose name is not listed for that state. In the score states,
	/// ChangeNumber then shows the digit and rank objects again. A tagstate outside 1 to 12 matches
	/// no case, so every object keeps the alpha it had last.
	/// </summary>
	void Score () {

		// Even states list an N object together with Story and Book. Odd states from 3 to 11 list
		// a T and an L object and load a result. States 1 and 12 list T0 or T6 with Book.
		switch(AI_GUImapPath.tagstate){
		case 1:
			// State 1 shows only T0 and Book; every other object carrying this script goes to
			// alpha 0.
			if (objname == "T0" || objname == "Book")
			{
				// Color is a struct, so the color is rebuilt with the same rgb and a new alpha and
				// then assigned back. Reading renderer.material gives this renderer its own
				// material instance, so the change does not reach other objects that shared the
				// asset.
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				// This hides the digit and rank objects too. In the odd states they come back only
				// because ChangeNumber runs after this, later in the same case.
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 2 shows N1 with Story and Book.
		case 2:
			if (objname == "N1" || objname == "Story" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 3 shows T1 and L1 and draws the saved result for "Level01".
		case 3:
			if (objname == "T1" || objname == "L1")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			// The flag only picks the key prefix. In hard mode the keys are plain, such as
			// "Level01Score". In easy mode "Easy" is put in front, such as "EasyLevel01Score".
			if(AI_GUISetting.ishard) GetScore("Level01");
			else GetScoreEasy("Level01");
			// This must follow the load above, because ChangeNumber splits whatever score and
			// combo hold at the moment it runs.
			ChangeNumber();
			break;
		// State 4 shows N2 with Story and Book.
		case 4:
			if (objname == "N2" || objname == "Story" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 5 shows T2 and L2 and draws the saved result for "Level02".
		case 5:
			if (objname == "T2" || objname == "L2")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			if(AI_GUISetting.ishard) GetScore("Level02");
			else GetScoreEasy("Level02");
			ChangeNumber();
			break;
		// State 6 shows N3 with Story and Book.
		case 6:
			if (objname == "N3" || objname == "Story" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 7 shows T3 and L3 and draws the saved result for "Level03".
		case 7:
			if (objname == "T3" || objname == "L3")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			if(AI_GUISetting.ishard) GetScore("Level03");
			else GetScoreEasy("Level03");
			ChangeNumber();
			break;
		// State 8 shows N4 with Story and Book.
		case 8:
			if (objname == "N4" || objname == "Story" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 9 shows T4 and L4 and draws the saved result for "Level04".
		case 9:
			if (objname == "T4" || objname == "L4")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			if(AI_GUISetting.ishard) GetScore("Level04");
			else GetScoreEasy("Level04");
			ChangeNumber();
			break;
		// State 10 shows N5 with Story and Book.
		case 10:
			if (objname == "N5" || objname == "Story" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		// State 11 shows T5 and L5 and draws the result for "ED".
		case 11:
			if (objname == "T5" || objname == "L5")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			// Unlike states 3 to 9, this does not test AI_GUISetting.ishard. It always reads the
			// unprefixed keys, such as "EDScore", even in easy mode.
			GetScore("ED");
			ChangeNumber();
			break;
		// State 12 shows only T6 and Book and loads no result.
		case 12:
			if (objname == "T6" || objname == "Book")
			{
				renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
			}
			else
			{
				renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
			}
			break;
		}
	}

	/// <summary>
	/// Builds each key by appending a suffix to the level name. For "Level02" it reads
	/// "Level02Score", "Level02Combo" and "Level02Reach" as ints and "Level02Rank" as a string.
	/// </summary>
	void GetScore ( string nowLevel ){
		score = PlayerPrefs.GetInt(nowLevel + "Score");
		combo = PlayerPrefs.GetInt(nowLevel + "Combo");
		reach = PlayerPrefs.GetInt(nowLevel + "Reach");
		rank = PlayerPrefs.GetString(nowLevel + "Rank");
	}

	/// <summary>
	/// Same four reads as GetScore, with "Easy" in front. For "Level02" the keys are
	/// "EasyLevel02Score", "EasyLevel02Combo", "EasyLevel02Reach" and "EasyLevel02Rank".
	/// </summary>
	void GetScoreEasy ( string nowLevel ){
		score = PlayerPrefs.GetInt("Easy" + nowLevel + "Score");
		combo = PlayerPrefs.GetInt("Easy" + nowLevel + "Combo");
		reach = PlayerPrefs.GetInt("Easy" + nowLevel + "Reach");
		rank = PlayerPrefs.GetString("Easy" + nowLevel + "Rank");
	}

	/// <summary>
	/// Splits score into six digits and combo into three. Each digit slot then shows its digit by
	/// scaling the material to one cell of a 10 by 10 sprite sheet and moving the offset to that
	/// cell. The name tests work as three separate groups: score digits, combo digits, and
	/// "Single"/"Ten". One more group handles the rank letters. An object matches at most one
	/// branch, since names differ.
	/// </summary>
	void ChangeNumber () {
		// Index 0 holds the ones digit. Score 12345 gives digits 5, 4, 3, 2, 1, 0, so the
		// hundred-thousands slot shows 0.
		int[] sdigits = new int[6];
		int n = score;
		// Only six passes are made, so digits above the sixth are dropped. Score 1234567 shows as
		// 234567. A negative score gives negative remainders, which match no case below and leave
		// the offset where it was.
		for (int i = 0; i < 6; i++) {
			sdigits[i] = n % 10;
			n /= 10;
		}
		// Combo keeps three digits. Combo 1234 gives 4, 3, 2, and the thousands digit is not kept.
		int[] cdigits = new int[3];
		int m = combo;
		for (int i = 0; i < 3; i++) {
			cdigits[i] = m %10;
			m /= 10;
		}

		// The digits are copied to fields so the name branches below can switch on them.
		csingle = cdigits [0];
		ctens = cdigits [1];
		chundred = cdigits [2];
		ssingle = sdigits [0];
		stens = sdigits [1];
		shundred = sdigits [2];
		sthou = sdigits [3];
		sTthou = sdigits [4];
		sHthou = sdigits [5];

		// Score digit objects use the column at u = 0.1 of the sheet. The row offset is 0.9 minus
		// 0.1 times the digit, so digit 0 sits at v = 0.9 and digit 9 at v = 0.0.
		if (objname == "ScoreNumberSingle") {
			// Each digit object is made visible here, because Score set it to alpha 0 earlier in
			// the same frame.
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			// A scale of 0.1 on both axes makes the quad show one tenth of the texture width and
			// height, which is one cell.
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			// For score 12345, ssingle is 5, so the offset becomes (0.1, 0.4).
			switch(ssingle){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;
			
			}
		} else if(objname == "ScoreNumberTen") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(stens){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;	       
			}
		} else if(objname == "ScoreNumberHundered") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(shundred){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;	       
			}
		} else if(objname == "ScoreNumberThou") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(sthou){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;	       
			}
		} else if(objname == "ScoreNumberTenThousand") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(sTthou){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;	       
			}
		} else if(objname == "ScoreNumberhHundredThousand") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(sHthou){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.0f));
				break;	       
			}
		}

		// Combo digits use the column at u = 0.0, with the same row rule: v = 0.9 minus 0.1 times
		// the digit.
		if (objname == "ComboNumberSingle") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(csingle){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;
			
			}
		} else if(objname == "ComboNumberTen") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(ctens){
			case 0:
				// A tens digit of 0 uses the zero cell only when combo is 100 or more. Combo 105
				// has ctens 0 and gets (0.0, 0.9). Combo 7 also has ctens 0, but gets offset (1.0,
				// 0.0) instead.
				if(combo < 100) {
					renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f, 0.0f));
				} else if(combo >= 100) {
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.9f));
				}
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;	       
			}
		} else if(objname == "ComboNumberHundred") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(chundred){
			case 0:
				// Combo 42 has chundred 0 and takes this offset. Combo 342 has chundred 3 and
				// takes (0.0, 0.6).
				renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f, 0.0f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;	       
			}
		}	

		// These two objects draw the score's ones and tens digits, but from the u = 0.0 column
		// used by combo rather than the u = 0.1 column used by the ScoreNumber objects.
		if (objname == "Single") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(ssingle){
			case 0:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.9f));
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;
			
			}
		} else if(objname == "Ten") {
			renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
			                                    renderer.material.color.b, 1f);
			renderer.material.SetTextureScale ("_MainTex", new Vector2(0.1f, 0.1f));
			switch(stens){
			case 0:
				if(combo < 100) {
					renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f, 0.0f));
				} else if(combo >= 100) {
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.9f));
				}
				break;
			case 1:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.8f));
				break;
			case 2:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.7f));
				break;
			case 3:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
				break;
			case 4:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
				break;
			case 5:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.4f));
				break;
			case 6:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.3f));
				break;
			case 7:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.2f));
				break;
			case 8:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.1f));
				break;
			case 9:
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;	       
			}
		} 

		// The four letter objects are tested together. Only the letter that matches the loaded
		// rank is made visible, and the other three are hidden.
		if (objname == "S" || objname == "A" || objname == "B" || objname == "C")
		{
			// The match is case-sensitive and expects lower-case "s", "a", "b" or "c". Any other
			// value, including an empty rank from an unsaved level, matches no case. All four
			// letters then keep alpha 0 from Score's switch.
			switch(rank)
			{
			case "s" :
				// For rank "s" the S object becomes visible, and A, B and C are set to alpha 0.
				if(objname == "S") renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
				else renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
				break;
			// For rank "a" only the A object becomes visible.
			case "a" :
				if(objname == "A") renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
				else renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
				break;
			// For rank "b" only the B object becomes visible.
			case "b" :
				if(objname == "B") renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
				else renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
				break;
			// For rank "c" only the C object becomes visible.
			case "c" :
				if(objname == "C") renderer.material.color = new Color(renderer.material.color.r, 
			                                    renderer.material.color.g,
				                                    renderer.material.color.b, 1f);
				else renderer.material.color = new Color(renderer.material.color.r, 
				                                    renderer.material.color.g,
				                                    renderer.material.color.b, 0f);
				break;
			}
		}
	}
}
