/*
 * Sets up one piece of a results screen from the last run. Every object carrying this script reads
 * the same data in Start, then changes itself only if its GameObject name matches a role handled
 * below. GetScore fills score, combo, reach, rank and lastLevel, either from saved PlayerPrefs
 * entries while AI_ScoreSystem.life is above 0 or from AI_ScoreSystem's static fields. Start then
 * raises the saved level progress, splits score and combo into decimal digits, and points digit
 * objects at one cell of their texture. It also moves the object matching the rank letter to x 0.
 * Update only keeps an object named Icon easing toward x 0.
 */
using UnityEngine;

public class AI_GUIresult : MonoBehaviour
{
    /// <summary>
    /// Cached from the GameObject name in Start, and the only thing both Start and Update branch
    /// on; names are compared exactly and case-sensitively.
    /// </summary>
    string objname;
    /// <summary>
    /// csingle, ctens and chundred receive combo's ones, tens and hundreds digits in Start.
    /// </summary>
    int csingle, ctens, chundred, thou, Tthou, Hthou;
    /// <summary>
    /// The ones through hundred-thousands digits of score, filled in Start from the six-digit
    /// split.
    /// </summary>
    int ssingle, stens, shundred, sthou, sTthou, sHthou;
    /// <summary>
    /// Set only by GetScore, and only while life is above 0; it stays empty otherwise, which makes
    /// the progress switch in Start match no case.
    /// </summary>
    string lastLevel = string.Empty;
    /// <summary>
    /// Filled by GetScore, from saved keys or from AI_ScoreSystem, before any digit is derived.
    /// </summary>
    int score, combo, reach;
    /// <summary>
    /// Expected as a lowercase letter matched against uppercase object names in Start; a missing
    /// saved key leaves it empty, so no rank object moves.
    /// </summary>
    string rank = string.Empty;
    /// <summary>
    /// Progress as stored before this script writes anything, so the checks in Start can only raise
    /// the saved value.
    /// </summary>
    int levelstate;
    void Start()
    {
		// Forces a garbage collection at the start of setup, before any PlayerPrefs reads or
		// material changes.
		System.GC.Collect();
        // Read before GetScore and before any write; each script instance reads it for itself.
        levelstate = PlayerPrefs.GetInt("levelproccess");
        // Must run before the switch below, because lastLevel is set inside GetScore; when life is
        // 0 or less, lastLevel stays empty and neither progress nor tagstate changes.
        GetScore();
        // Each finished stage maps to a progress value two above the previous one: Level01 gives
        // 4, Level02 gives 6, and so on up to ED at 12. Stored progress is only ever raised: if 8
        // is stored and Level01 is replayed, 8 stays, yet tagstate is still set to 4.
        switch(lastLevel)
        {
            case "Level01":
                if(levelstate < 4) PlayerPrefs.SetInt("levelproccess", 4);
                AI_GUImapPath.tagstate = 4;
                break;
            case "Level02":
                if(levelstate < 6) PlayerPrefs.SetInt("levelproccess", 6);
                AI_GUImapPath.tagstate = 6;
                break;
            case "Level03":
                if(levelstate < 8) PlayerPrefs.SetInt("levelproccess", 8);
                AI_GUImapPath.tagstate = 8;
                break;
            case "Level04":
                if(levelstate < 10) PlayerPrefs.SetInt("levelproccess", 10);
                AI_GUImapPath.tagstate = 10;
                break;
            case "ED":
                if(levelstate < 12) PlayerPrefs.SetInt("levelproccess", 12);
                AI_GUImapPath.tagstate = 12;
                break;
        }
        objname = this.gameObject.name;

        // Splits score into six digits, least significant first: 123456 gives [6,5,4,3,2,1] and 42
        // gives [2,4,0,0,0,0]. Above 999999 only the low six digits remain, so 1234567 gives
        // [7,6,5,4,3,2]. A negative score yields negative remainders, which match no case below.
        int[] number = new int[6];
        int num = score;

        for (int i = 0; i < 6; i++)
        {
            number[i] = num % 10;
            num = num / 10;
        }

        // Same split for combo, kept to three digits: 7 gives [7,0,0], and 1234 gives [4,3,2],
        // losing the thousands.
        int[] cnumber = new int[3];
        int c = combo;

        for (int i = 0; i < 3; i++)
        {
            cnumber[i] = c % 10;
            c = c / 10;
        }

        csingle = cnumber[0];
        ctens = cnumber[1];
        chundred = cnumber[2];
        
        ssingle = number[0];
        stens = number[1];
        shundred = number[2];
        sthou = number[3];
        sTthou = number[4];
        sHthou = number[5];

        // Score digit objects show a tenth of the texture's width and height, with y offset (9 -
        // digit) / 10 and x offset 0.1. So digit 0 uses 0.9, digit 3 uses 0.6 and digit 9 uses 0.
        // Any digit outside 0..9 keeps the new scale but leaves the previous offset.
        if (objname == "ScoreNumberSingle")
        {
            // In Unity, renderer.material hands this renderer its own material instance, so the
            // scale and offset set here do not change other objects that share the material asset.
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (ssingle)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }
        else if (objname == "ScoreNumberTen")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (stens)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }
        else if (objname == "ScoreNumberHundered")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (shundred)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }
        else if (objname == "ScoreNumberThou")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (sthou)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }
        else if (objname == "ScoreNumberTenThousand")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (sTthou)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }
        else if (objname == "ScoreNumberhHundredThousand")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (sHthou)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1f, 0));
                    break;
            }
        }

        // A separate if chain from the score one; the names differ, so at most one branch across
        // both chains runs per object. Combo digits use x offset 0 instead of 0.1, with the same y
        // rule (9 - digit) / 10.
        if (objname == "ComboNumberSingle")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (csingle)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    break;
            }
        }
        else if (objname == "ComboNumberTen")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (ctens)
            {
                case 0:
                    // A zero tens digit gets offset (1, 0) when combo is below 100 instead of the
                    // zero cell (0, 0.9). Combo 7 takes (1, 0), while combo 105 has tens digit 0
                    // and hundreds 1, so it gets (0, 0.9).
                    if (combo < 100)
                    {
                        gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0));
                    }
                    else if (combo >= 100)
                    {
                        gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.9f));
                    }
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    break;
            }
        }
        else if (objname == "ComboNumberHundred")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (chundred)
            {
                // A zero hundreds digit always gets offset (1, 0). That covers every combo below
                // 100, and also values like 1050, whose third digit is 0 after the three-digit
                // split.
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    break;
            }
        }
        // Single and Ten read score digits, not combo digits, but use the x 0 offsets that the
        // combo objects use.
        if (objname == "Single")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (ssingle)
            {
                case 0:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.9f));
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    break;
            }
        }
        else if (objname == "Ten")
        {
            gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.1f, 0.1f));
            switch (stens)
            {
                case 0:
                    if (combo < 100)
                    {
                        gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(1f, 0));
                    }
                    else if (combo >= 100)
                    {
                        gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.9f));
                    }
                    break;
                case 1:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.8f));
                    break;
                case 2:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.7f));
                    break;
                case 3:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.6f));
                    break;
                case 4:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
                    break;
                case 5:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.4f));
                    break;
                case 6:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.3f));
                    break;
                case 7:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.2f));
                    break;
                case 8:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.1f));
                    break;
                case 9:
                    gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
                    break;
            }
        }
        // Moves only the object whose name is the uppercase form of rank to x 0, keeping its y and
        // z; e.g. rank "a" moves the object named A. Objects for other ranks stay where the scene
        // placed them. Any other rank value moves nothing, including an empty string from a
        // missing key.
        switch (rank)
        {
            case "s":
                if (objname == "S")
                {
                    this.transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
                break;
            case "a":
                if (objname == "A")
                {
                    this.transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
                break;
            case "b":
                if (objname == "B")
                {
                    this.transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
                break;
            case "c":
                if (objname == "C")
                {
                    this.transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
                break;
            case "x":
                if (objname == "X")
                {
                    this.transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
                break;
        }
    }

    void Update()
    {
        // Start runs before the first Update in Unity, so objname is already set here; objects
        // with any other name do nothing per frame.
        switch (objname)
        {
            case "Icon":
                // MoveUpdate is iTween's call meant for every frame, so the Icon keeps moving
                // toward x 0 using a 2 second time and easeInCirc easing, without a one-shot
                // tween.
                iTween.MoveUpdate(this.gameObject, iTween.Hash("x", 0f, "time", 2, "easetype", iTween.EaseType.easeInCirc));
                break;
        }
    }
    /// <summary>
    /// Chooses between two sources for the result: the saved record of the last level while the
    /// player still has life, or the live values AI_ScoreSystem holds when life has run out.
    /// </summary>
    void GetScore()
    {     
        // Life above 0 reads the saved record; 0 or below falls to the live values. That branch
        // also leaves lastLevel empty, which blocks the progress update in Start.
        if (AI_ScoreSystem.life > 0)
        {
            lastLevel = PlayerPrefs.GetString("lastLevel");
            // isHard must equal exactly 1 for hard keys; a missing key reads as 0 and selects the
            // Easy-prefixed keys. The ending always uses bare keys.
            if (PlayerPrefs.GetInt("isHard") == 1 || lastLevel == "ED")
            {
                // Hard mode keys are the bare level name plus a suffix, e.g. "Level02Score"; easy
                // mode prefixes "Easy", e.g. "EasyLevel02Score". The ending saves bare keys in
                // both modes. A missing key reads as 0 or an empty string.
                score = PlayerPrefs.GetInt(lastLevel + "Score");
                combo = PlayerPrefs.GetInt(lastLevel + "Combo");
                reach = PlayerPrefs.GetInt(lastLevel + "Reach");
                rank = PlayerPrefs.GetString(lastLevel + "Rank");
            }
            else
            {
                // Same four values as the hard branch, but with the Easy prefix; all four keys
                // must exist, or each missing one reads as 0 or an empty rank.
                score = PlayerPrefs.GetInt("Easy" + lastLevel + "Score");
                combo = PlayerPrefs.GetInt("Easy" + lastLevel + "Combo");
                reach = PlayerPrefs.GetInt("Easy" + lastLevel + "Reach");
                rank = PlayerPrefs.GetString("Easy" + lastLevel + "Rank");
            }
        }
        else
        {
            // Takes the run's values straight from AI_ScoreSystem's static fields instead of
            // PlayerPrefs; combo comes from maxcombo, not from a current combo.
            score = AI_ScoreSystem.score;
            combo = AI_ScoreSystem.maxcombo;
            // Forces rank "x", so the rank switch in Start moves the object named X to x 0
            // whenever life has run out.
            rank = "x";
            reach = AI_ScoreSystem.reach;
        }
    }
}
