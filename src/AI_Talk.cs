/*
 * Plays scripted conversations from a CSV table. A talk starts on the G key or the static
 * talkState flag. It picks the rows keyed by AI_GUImapPath.tagstate, gives their text to
 * AI_TypingMachine and keeps each row's speaker, emotion and voice name in talk. It then shows the
 * dialogue frame, poses the first speaker and plays its voice. While isTalking is true, each
 * change of AI_TypingMachine.textindex moves to the next line. When the lines run out, closeTalk
 * saves progress and hides the frame.
 */
using UnityEngine;

public class AI_Talk : MonoBehaviour {
	public TextAsset csv;
	public GameObject girl,squid,fork,Elder;
    public GameObject Anigirl, Anifork, AniElder;
    public GameObject Texgirl, TexElder;
    /// <summary>
    /// Both arrays are indexed by emotion. For the girl: 0 doubt, 1 happy, 2 normal, 3 sup, 4
    /// dizzy. For the elder: 0 happy, 1 normal, 2 sup.
    /// </summary>
    public Texture[] GirlTexture,ElderTexture;

    public GameObject EmotionalBubble;
    /// <summary>
    /// Bubble slots used here are 0 doubt, 1 dizzy, 2 happy and 4 sup. Slot 3 is never read.
    /// </summary>
    public Texture[] BubbleTexture;

    private GameObject[] players;
	
	/// <summary>
	/// Start replaces this with CSVRead's result. GetText reads five columns per row: 0 the key
	/// matched against tagstate, 1 speaker, 2 emotion, 3 voice object name, 4 line text.
	/// </summary>
	public string[][]data = new string[618][];
	/// <summary>
	/// Holds one entry per line of the current talk: speaker, emotion and voice name, taken from
	/// data columns 1 to 3.
	/// </summary>
	private string[][] talk;

	/// <summary>
	/// nowOther is the non-girl character on screen. obj is the next speaker's object, and obj2 is
	/// the last non-girl speaker found by GetText.
	/// </summary>
	private GameObject nowobj,obj,obj2,nowOther;
	/// <summary>
	/// Holds the textindex seen last frame. A difference means the typing machine moved to another
	/// line.
	/// </summary>
	private int oldindex;

	/// <summary>
	/// Holds the index in talk of the line now shown. Update looks one line ahead at playerindex +
	/// 1.
	/// </summary>
	private int playerindex=0;
	/// <summary>
	/// Codes for the speaker: 1 girl, 2 elder, 3 fork, 4 squid, 5 situation, 6 forkgirl. Only
	/// nowPlayer sets 6.
	/// </summary>
	public static int talkPlayer = 0;

    public AudioSource BGM;
    private GameObject[] voice;

    public GameObject RObject, LObject, talkLable, pauseBG;
    /// <summary>
    /// Lines advance only while isTalking is true. Start and closeTalk clear it. talkState is a
    /// one-shot start request.
    /// </summary>
    public static bool talkState,isTalking,stopTalking;

    /// <summary>
    /// Saved progress, which closeTalk reads again from PlayerPrefs each time it runs.
    /// </summary>
    private int levelstate;
	
	// Use this for initialization
	void Start () {
		// These flags are static, so they keep their values across scene loads and are reset here.
		isTalking = false;
		talkState = false;

        data    = CSVRead.Csvread(csv);
        // Syncing oldindex now keeps a leftover textindex from counting as an advance on the first
        // frame.
        oldindex = AI_TypingMachine.textindex;
		players = new GameObject[]{girl,squid,fork,Elder};
        // voice must be filled before any playVocal call, because playVocal loops over it.
        GetVocal();
        EmotionalBubble.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// A close request from another script is handled and cleared in the same frame.
		if(stopTalking)
		{
			closeTalk();
		
			stopTalking = false;
		}

		if(oldindex != AI_TypingMachine.textindex && isTalking)
		{

			if(playerindex+1<talk.Length)
			{
                nowPlayer();
                // Column 2 of talk is the voice object name.
                playVocal(talk[playerindex + 1][2]);

				// For a "girl" or "situation" line, obj keeps its old value. "forkgirl" brings in
				// the fork.
				switch(talk[playerindex+1][0])
				{
				case "elder":
					obj = Elder;
					break;
				case "fork":
					obj = fork;
					break;
				case "forkgirl":
					obj = fork;
					break;
				case "squid":
					obj = squid;
					break;
				}

                bubble();
                changeEmotional();
				// Girl lines leave the other character on screen. Other speakers replace nowOther.
				if(talk[playerindex+1][0]!="girl")
					changeCharater(obj,nowOther);


				playerindex++;
			}
			else
			{
                closeTalk();

			}
			
		}

		// Updated every frame so each change of textindex is handled once.
		oldindex = AI_TypingMachine.textindex;

		if(Input.GetKeyDown(KeyCode.G) || talkState)
		{
            // Music drops to 0.2 for the talk. closeTalk sets it back to 0.8.
            BGM.volume = 0.2f;
			TalkOn();
			
			GetText();
			playerindex = 0;

            // This block repeats bubble and changeEmotional for the first line. It indexes
            // playerindex itself because those helpers look at playerindex + 1.
            if (talk[playerindex][0] == "girl" && talk[playerindex][1] == "doubt")
            {
                EmotionalBubble.SetActive(true);
                EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[0]);
                
            }
            else if(talk[playerindex][0] == "girl" && talk[playerindex][1] == "sup")
            {
                EmotionalBubble.SetActive(true);
                EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[4]);    
            }
            else if (talk[playerindex][0] == "girl" && talk[playerindex][1] == "dizzy")
            {
                EmotionalBubble.SetActive(true);
                EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[1]);
            }
            else if (talk[playerindex][0] == "girl" && talk[playerindex][1] == "happy")
            {
                EmotionalBubble.SetActive(true);
                EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[2]);
            }
            else
            {
                EmotionalBubble.SetActive(false);
            }

            // An emotion with no branch leaves the previous animation and texture in place.
            switch (talk[playerindex][0])
            {
                case "girl":
                    if (talk[playerindex][1] == "doubt")
                    {
                        Anigirl.animation.CrossFade("doubt", 0.5f);
                        Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[0]);
                    }
                    else if (talk[playerindex][1] == "normal")
                    {
                        Anigirl.animation.CrossFade("normal", 0.5f);
                        Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[2]);
                    }
                    else if (talk[playerindex][1] == "sup")
                    {
                        Anigirl.animation.CrossFade("surprise", 0.5f);
                        Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[3]);
                    }
                    else if (talk[playerindex][1] == "dizzy")
                    {
                        Anigirl.animation.CrossFade("dizzy", 0.5f);
                        Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[4]);
                    }
                    else if (talk[playerindex][1] == "happy")
                    {
                        Anigirl.animation.CrossFade("happy", 0.5f);
                        Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[1]);
                    }
                    break;
                case "elder":
                    if (talk[playerindex][1] == "normal")
                    {
            
                        AniElder.animation.CrossFade("ElderNormal", 0.5f);
                        TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[1]);
                    }
                    else if (talk[playerindex][1] == "sup")
                    {
                        AniElder.animation.CrossFade("ElderSurprise", 0.5f);
                        TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[2]);
                    }
                    else if (talk[playerindex][1] == "happy")
                    {
                        AniElder.animation.CrossFade("ElderHappy", 0.5f);
                        TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[0]);
                    }
                    break;
                case "fork":
                    if (talk[playerindex][1] == "normal")
                    {
                        Anifork.animation.CrossFade("ForkNormal", 0.5f);
                    }
                    else if (talk[playerindex][1] == "sup")
                    {
                        Anifork.animation.CrossFade("ForkSurprise", 0.5f);
                    }
                    else if (talk[playerindex][1] == "dizzy")
                    {
                        Anifork.animation.CrossFade("ForkDizzy", 0.5f);
                    }
                    break;
            }


            // Resetting textindex to 0 restarts the typing for the new text; oldindex follows it,
            // so this reset does not count as finishing a line.
            AI_TypingMachine.textindex = 0;
            oldindex = AI_TypingMachine.textindex;
			// talkingStart stays true until closeTalk sets it false.
			AI_TypingMachine.talkingStart = true;

			// Sets talkPlayer for the first line. Later lines get it from nowPlayer.
			switch(talk[playerindex][0])
			{
			case "girl":
				talkPlayer = 1;
				break;
			case "elder":
				talkPlayer = 2;
				break;
			case "fork":
				talkPlayer = 3;
				break;
			case "squid":
				talkPlayer = 4;
				break;
			case "situation":
				talkPlayer = 5;
				break;
				
			}
            playVocal(talk[playerindex][2]);
			
			// Cleared so one request starts one talk.
			talkState = false;
		}
	}

    /// <summary>
    /// Ends a talk and saves progress. For tagstate 2, 4, 6, 8 or 10, if saved progress has not
    /// passed it, progress becomes tagstate + 1 in PlayerPrefs, AI_GUImapPath.tagstate and
    /// AI_MapLevel.levelproccess. Example: tagstate 4 with saved progress 3 sets all three to 5.
    /// With saved 6 nothing changes, so replaying an earlier talk never moves progress back.
    /// </summary>
    void closeTalk()
    {

        levelstate = PlayerPrefs.GetInt("levelproccess");
        if (AI_GUImapPath.tagstate == 2 && levelstate <= 2)
        {
            PlayerPrefs.SetInt("levelproccess", 3);
            AI_GUImapPath.tagstate = 3;
            AI_MapLevel.levelproccess = 3;
        }
        else if (AI_GUImapPath.tagstate == 4 && levelstate <= 4)
        {
            PlayerPrefs.SetInt("levelproccess", 5);
            AI_GUImapPath.tagstate = 5;
            AI_MapLevel.levelproccess = 5;
        }
        else if (AI_GUImapPath.tagstate == 6 && levelstate <= 6)
        {
            PlayerPrefs.SetInt("levelproccess", 7);
            AI_GUImapPath.tagstate = 7;
            AI_MapLevel.levelproccess = 7;
        }
        else if (AI_GUImapPath.tagstate == 8 && levelstate <= 8)
        {
            PlayerPrefs.SetInt("levelproccess", 9);
            AI_GUImapPath.tagstate = 9;
            AI_MapLevel.levelproccess = 9;
        }
        else if (AI_GUImapPath.tagstate == 10 && levelstate <= 10)
        {
            PlayerPrefs.SetInt("levelproccess", 11);
            AI_GUImapPath.tagstate = 11;
            AI_MapLevel.levelproccess = 11;
        }

        isTalking = false;
        // Slides out whichever character GetText or changeCharater last put in nowOther.
        LableOff(nowOther);
        AI_TypingMachine.reset();
        playerindex = 0;
        AI_TypingMachine.talkingStart = false;

        BGM.volume = 0.8f;
    }

	 /// <summary>
	 /// Looks one line ahead. Only girl lines marked doubt, sup, dizzy or happy show a bubble, and
	 /// every other line hides it.
	 /// </summary>
	 void bubble (){
        if (talk[playerindex+1][0] == "girl" && talk[playerindex+1][1] == "doubt")
        {
            EmotionalBubble.SetActive(true);
            EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[0]);

        }
        else if (talk[playerindex+1][0] == "girl" && talk[playerindex+1][1] == "sup")
        {
            EmotionalBubble.SetActive(true);
            EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[4]);
        }
        else if (talk[playerindex+1][0] == "girl" && talk[playerindex+1][1] == "dizzy")
        {
            EmotionalBubble.SetActive(true);
            EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[1]);
        }
        else if (talk[playerindex+1][0] == "girl" && talk[playerindex+1][1] == "happy")
        {
            EmotionalBubble.SetActive(true);
            EmotionalBubble.renderer.material.SetTexture("_MainTex", BubbleTexture[2]);
        }
        else
        {
            EmotionalBubble.SetActive(false);
        }
	}

    /// <summary>
    /// Looks one line ahead. The fork gets only an animation and no texture change. An emotion not
    /// listed keeps the current pose.
    /// </summary>
    void changeEmotional()
    {
        switch (talk[playerindex + 1][0])
        {
            case "girl":
                if (talk[playerindex + 1][1] == "doubt")
                {
                    Anigirl.animation.CrossFade("doubt", 0.5f);
                    Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[0]);
                }
                else if (talk[playerindex + 1][1] == "normal")
                {
                    Anigirl.animation.CrossFade("normal", 0.5f);
                    Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[2]);
                }
                else if (talk[playerindex + 1][1] == "sup")
                {
                    Anigirl.animation.CrossFade("surprise", 0.5f);
                    Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[3]);
                }
                else if (talk[playerindex + 1][1] == "dizzy")
                {
                    Anigirl.animation.CrossFade("dizzy", 0.5f);
                    Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[4]);
                }
                else if (talk[playerindex + 1][1] == "happy")
                {
                    Anigirl.animation.CrossFade("happy", 0.5f);
                    Texgirl.renderer.materials[1].SetTexture("_MainTex", GirlTexture[1]);
                }
                break;
            case "elder":
                if (talk[playerindex + 1][1] == "normal")
                {
                    AniElder.animation.CrossFade("ElderNormal", 0.5f);
                    TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[1]);
                }
                else if (talk[playerindex + 1][1] == "sup")
                {
                    AniElder.animation.CrossFade("ElderSurprise", 0.5f);
                    TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[2]);
                }
                else if (talk[playerindex + 1][1] == "happy")
                {
                    AniElder.animation.CrossFade("ElderHappy", 0.5f);
                    TexElder.renderer.material.SetTexture("_MainTex", ElderTexture[0]);
                }
                break;
            case "fork":
                if (talk[playerindex + 1][1] == "normal")
                {
                    Anifork.animation.CrossFade("ForkNormal", 0.5f);
                }
                else if (talk[playerindex + 1][1] == "sup")
                {
                    Anifork.animation.CrossFade("ForkSurprise", 0.5f);
                }
                else if (talk[playerindex + 1][1] == "dizzy")
                {
                    Anifork.animation.CrossFade("ForkDizzy", 0.5f);
                }
                break;
        }
    }

	 /// <summary>
	 /// Called by iTween when LableOn's slide completes, with obj2 as other. Both characters slide
	 /// to local x 0.
	 /// </summary>
	 void TalkingAnimation(GameObject other)
	{
		iTween.MoveTo(girl,iTween.Hash("x",0,"time",0.5f,"islocal",true));
		iTween.MoveTo(other,iTween.Hash("x",0,"time",0.5f,"islocal",true));
	}
	/// <summary>
	/// Swaps only when both objects exist and have different names. These moves use world x (0 and
	/// 5), unlike the local moves elsewhere. nowOther then follows the newcomer, so LableOff moves
	/// the right one.
	/// </summary>
	void changeCharater(GameObject next , GameObject pervious)
	{
		
		if(next!=null && pervious!=null && next.name!=pervious.name ){
		iTween.MoveTo(next,iTween.Hash("x",0,"time",0.8f));
		iTween.MoveTo(pervious ,iTween.Hash("x",5,"time",0.8f));
		nowOther = next;
		}
	}

    /// <summary>
    /// Collects every object tagged "Voice" when the scene starts. Their names must match the voice
    /// column of the CSV.
    /// </summary>
    void GetVocal()
    {
        voice  = GameObject.FindGameObjectsWithTag("Voice");
    }
    /// <summary>
    /// Stops any voice that is playing, then plays the voice whose name matches. If none match,
    /// nothing plays.
    /// </summary>
    void playVocal(string sound)
    {
        for (int i = 0; i <voice.Length; i++)
        {
            if(voice[i].audio.isPlaying)
            {
                voice[i].audio.Stop();
            }
            
            if (voice[i].name == sound)
            {
                voice[i].audio.Play();
            }
        }
    }

    /// <summary>
    /// Sets talkPlayer from the next line's speaker, one ahead of playerindex.
    /// </summary>
    void nowPlayer()
    {
        switch (talk[playerindex + 1][0])
        {
            case "girl":
                talkPlayer = 1;
                break;
            case "elder":
                talkPlayer = 2;
                break;
            case "fork":
                talkPlayer = 3;
                break;
            case "squid":
                talkPlayer = 4;
                break;
            case "situation":
                talkPlayer = 5;
                break;
            case "forkgirl":
                talkPlayer = 6;
                break;
        }
    }

	 void GetText()
	{
		
		int count =0;
		int start = 0;
		for(int i=0;i<68;i++)
		{
            if(data[i][0] == AI_GUImapPath.tagstate.ToString())
            {
                count++;
            }
				
		}
		AI_TypingMachine.text = new string[count];
		talk = new string[count][];
		
		for(int i=0;i<68;i++)
		{
            if (data[i][0] == AI_GUImapPath.tagstate.ToString())
            {
                start = i;
                break;
            }
			
		}
		
		// AI_TypingMachine.text and talk stay index-aligned, one entry per line.
		for(int i=0;i<count;i++)
		{
            AI_TypingMachine.text[i] = data[start+i][4];
            talk[i] = new string[] { data[start + i][1], data[start + i][2], data[start + i][3] };
		}
		// Leaves obj2 and nowOther set to the last elder, fork or squid speaker in the talk.
		// "forkgirl" and "situation" lines are skipped.
		for(int i=0;i<count;i++)
		{
			if(talk[i][0]!="girl")
			{
			 switch(talk[i][0])
			{
			 case "elder":
				obj2 = Elder;
				nowOther = obj2;
				break;
			 case "fork":
				obj2 = fork;
				nowOther = obj2;
				break;
			 case "squid":
				obj2 = squid;
				nowOther = obj2;
				break;
			}
			}
		}
	}

    /// <summary>
    /// Slides the frame halves in and fades the background to alpha 0.7. After 0.2 seconds LableOn
    /// raises the text label.
    /// </summary>
    void TalkOn()
    {
        iTween.MoveTo(RObject, iTween.Hash("x", 1f, "time", 0.5f,"easetype",
            iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveTo(LObject, iTween.Hash("x", -2f, "time", 0.5f, "easetype",
            iTween.EaseType.easeOutBack, "islocal", true));

        pauseBG.SetActive(true);
        iTween.ColorTo(pauseBG,iTween.Hash("a",0.7f,"time",1f));
        Invoke("LableOn", 0.2f);
    }

    /// <summary>
    /// Returns both frame halves to local x 0. It runs 0.2 seconds after LableOff.
    /// </summary>
    void TalkOff()
    {
        iTween.MoveTo(RObject, iTween.Hash("x", 0f, "time", 0.5f,"islocal", true));
        iTween.MoveTo(LObject, iTween.Hash("x", 0f, "time", 0.5f, "islocal", true));
    }

    /// <summary>
    /// Raises the label to y -0.62. When that finishes, TalkingAnimation brings in the girl and
    /// obj2.
    /// </summary>
    void LableOn()
    {
        iTween.MoveTo(talkLable, iTween.Hash("y", -0.62f, "time", 0.5f, "easetype",
            iTween.EaseType.easeOutBack, "islocal", true, "oncomplete", "TalkingAnimation", "onCompleteTarget", this.gameObject,
            "oncompleteparams",obj2));
    }

    /// <summary>
    /// Reverses TalkOn. The girl moves to x -5, other to x 5, and the label drops to -1.5.
    /// </summary>
    void LableOff(GameObject other)
    {
        iTween.MoveTo(girl, iTween.Hash("x", -5, "time", 0.5f, "islocal", true));
        iTween.MoveTo(other, iTween.Hash("x", 5, "time", 0.5f, "islocal", true));
        iTween.MoveTo(talkLable, iTween.Hash("y", -1.5f, "time", 0.5f, "easetype",
            iTween.EaseType.easeOutBack, "islocal", true));
        iTween.ColorTo(pauseBG, iTween.Hash("a", 0f, "time", 1f));

        // The background is switched off right after its fade starts, and the frame closes 0.2
        // seconds later.
        pauseBG.SetActive(false);
        Invoke("TalkOff", 0.2f);

    }
}
