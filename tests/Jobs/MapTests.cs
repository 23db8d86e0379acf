/*
 * Tests for the world map's scripts build each scene by hand, and Gui sets up the GUI camera that
 * every click goes through. The first fact wires AI_MapLevel dots, AI_MapButton stage buttons and
 * AI_GUImapPath on a four-node path and drives them with clicks. The second reads the alpha and
 * texture offsets of AI_GUImap labels from saved records, and the third pages through the help of
 * AI_GUIMapTeach.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	Camera cam;

	// The map's GUI camera with its AI_GUI, and the click sound that AI_GUI finds by name.
	void Gui()
	{
		cam = Cam();
		cam.gameObject.AddComponent<AI_GUI>();
		Obj("buttonSound", null, typeof(AudioSource));
	}

	/// <summary>
	/// This throws if no object has the name, and otherwise reads the alpha of that object's
	/// material colour.
	/// </summary>
	static float Alpha(string name) => GameObject.Find(name).renderer.material.color.a;

	[Fact]
	public void StoryButtonsMoveTheMarkerAndGoLoadsOddStagesOrOpensTheTalk()
	{
		PlayerPrefs.SetInt("levelproccess", 3);
		string[] stages = { "ALongTimeAgo", "Story01", "PrincessRunAway", "Story02", "SeeTheTruth" };
		GameObject[] buttons = null;
		GameObject marker = null, go = null;
		Transform[] path = null;
		Engine.RegisterScene("Map", () =>
		{
			Gui();
			// The starting alphas differ so the checks below show each dot being changed:
			// Dot_Story_2 and Whale start at 1 and must end hidden, while Dot_Level_1 starts at 0
			// and must be partway in.
			foreach (var (name, a) in new[] { ("Dot_Story_1", 0f), ("Dot_Level_1", 0f), ("Dot_Story_2", 1f), ("Whale", 1f) })
			{
				var dot = Sprite(name);
				dot.renderer.material.color = new Color(1, 1, 1, a);
				dot.AddComponent<AI_MapLevel>();
			}
			buttons = stages.Select((s, i) => Button(s, new Vector3(-6 + 3 * i, -3, 5))).ToArray();
			foreach (var b in buttons) b.SetActive(false);
			Script<AI_MapButton>().buttons = buttons;
			go = Button("GUI_WorldMap_GO", new Vector3(6, 3, 5));
			marker = Obj("Tag");
			path = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 10, 0) }
				.Select(p => { var t = Obj("Node").transform; t.position = p; return t; }).ToArray();
			var map = Script<AI_GUImapPath>();
			map.tag = marker; map.MapPath = path; map.cutSceneObj = Obj("CutScene"); map.loading = Obj("Cover");
		});
		Engine.LoadScene("Map");
		Engine.Run(1f);
		// Current reads 8 after loading, which is the value that LoadingTests maps to the Start
		// scene.
		Assert.Equal(8, PlayerPrefs.GetInt("Current"));
		Assert.Equal(new[] { true, true, true, false, false }, buttons.Select(b => b.activeSelf));
		Assert.Equal(1f, Alpha("Dot_Story_1"));
		Assert.InRange(Alpha("Dot_Level_1"), 0.1f, 0.99f);
		Assert.Equal(0f, Alpha("Dot_Story_2"));
		Assert.Equal(0f, Alpha("Whale"));

		// Choosing PrincessRunAway moves the marker to 0.24 of the path as iTween measures it, and
		// sets tagstate to 3 and Current to 1.
		Click(cam, buttons[2]);
		Engine.Run(1.6f);
		Assert.Equal(3, AI_GUImapPath.tagstate);
		Assert.True(Vector3.Distance(iTween.PointOnPath(path, 0.24f), marker.transform.position) < 1e-3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Current"));
		Assert.Equal(1f, Alpha("Dot_Level_1"));

		// Stage buttons that are still hidden do nothing. Raising AI_MapLevel.levelproccess to 4
		// shows the fourth button within half a second.
		Click(cam, buttons[3]);
		Assert.Equal(3, AI_GUImapPath.tagstate);
		AI_MapLevel.levelproccess = 4;
		Engine.Run(0.5f);
		Assert.True(buttons[3].activeSelf);
		Assert.InRange(Alpha("Dot_Story_2"), 0.01f, 0.99f);
		Click(cam, buttons[3]);
		// Go at tagstate 4 opens the talk instead of loading a scene: Current stays 1 and only Map
		// is loaded.
		Click(cam, go);
		Assert.Equal(4, AI_GUImapPath.tagstate);
		Assert.Equal(1, PlayerPrefs.GetInt("Current"));
		Assert.True(AI_Talk.talkState && AI_Talk.isTalking);
		Assert.Equal(new[] { "Map" }, Engine.loadedScenes);

		// A stage chosen while a talk types is taken when the talk ends.
		AI_TypingMachine.talkingStart = true;
		Click(cam, buttons[0]);
		Engine.Run(1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Current"));
		AI_TypingMachine.talkingStart = false;
		Engine.Run(1.1f);
		// Once talkingStart clears, the first stage goes through: Current becomes 8 and the marker
		// returns to the first node of the path.
		Assert.Equal(8, PlayerPrefs.GetInt("Current"));
		Assert.True(Vector3.Distance(path[0].position, marker.transform.position) < 1e-3f);

		Click(cam, buttons[2]);
		Click(cam, go);
		// Go at tagstate 3 loads the Loading scene at once, with no talk.
		Assert.Equal(new[] { "Map", "Loading" }, Engine.loadedScenes);
	}

	[Fact]
	public void MapLabelsShowTheStageAndTheSavedRecordOfTheChosenDifficulty()
	{
		// The easy and normal records of Level01 are saved with different ranks, so the lit rank
		// shows which of the two was read.
		PlayerPrefs.SetInt("EasyLevel01Score", 123456);
		PlayerPrefs.SetInt("EasyLevel01Combo", 7);
		PlayerPrefs.SetString("EasyLevel01Rank", "a");
		PlayerPrefs.SetInt("Level01Score", 9);
		PlayerPrefs.SetInt("Level01Combo", 100);
		PlayerPrefs.SetString("Level01Rank", "s");
		PlayerPrefs.SetInt("EDScore", 3);
		AI_GUImapPath.tagstate = 3;
		var tiles = new[] { "T1", "N2", "Story", "S", "A", "ScoreNumberSingle", "ScoreNumberhHundredThousand",
			"ComboNumberSingle", "ComboNumberTen", "ComboNumberHundred" }
			.ToDictionary(n => n, n => { var s = Sprite(n); s.AddComponent<AI_GUImap>(); return s.renderer.material; });
		float A(string n) => tiles[n].color.a;
		Vector2 Cell(string n) => tiles[n].GetTextureOffset("_MainTex");

		// One step refreshes every label from tagstate, the difficulty and the saved keys.
		Engine.Step();
		Assert.Equal(new[] { 1f, 0f, 0f, 1f, 0f }, new[] { "T1", "N2", "Story", "A", "S" }.Select(A));
		Assert.Equal(new Vector2(0.1f, 0.3f), Cell("ScoreNumberSingle"));
		Assert.Equal(new Vector2(0.1f, 0.8f), Cell("ScoreNumberhHundredThousand"));
		Assert.Equal(new Vector2(0f, 0.2f), Cell("ComboNumberSingle"));
		Assert.Equal(new Vector2(1f, 0f), Cell("ComboNumberTen"));
		Assert.Equal(new Vector2(1f, 0f), Cell("ComboNumberHundred"));

		// With ishard set, the normal record is read, so rank S lights in place of A and every
		// digit cell changes.
		AI_GUISetting.ishard = true;
		Engine.Step();
		Assert.Equal(new[] { 1f, 0f }, new[] { "S", "A" }.Select(A));
		Assert.Equal(new Vector2(0.1f, 0f), Cell("ScoreNumberSingle"));
		Assert.Equal(new Vector2(0.1f, 0.9f), Cell("ScoreNumberhHundredThousand"));
		Assert.Equal(new Vector2(0f, 0.9f), Cell("ComboNumberSingle"));
		Assert.Equal(new Vector2(0f, 0.9f), Cell("ComboNumberTen"));
		Assert.Equal(new Vector2(0f, 0.8f), Cell("ComboNumberHundred"));

		AI_GUISetting.ishard = false;
		AI_GUImapPath.tagstate = 11;
		Engine.Step();
		Assert.Equal(0f, A("T1"));
		Assert.Equal(new Vector2(0.1f, 0.6f), Cell("ScoreNumberSingle"));

		AI_GUImapPath.tagstate = 4;
		Engine.Step();
		// At tagstate 4, N2 and Story show while T1 and the score digits hide.
		Assert.Equal(new[] { 1f, 1f, 0f, 0f }, new[] { "N2", "Story", "T1", "ScoreNumberSingle" }.Select(A));
	}

	[Fact]
	public void HelpPagesShowAtFirstPlayTurnWithNextCloseWithXAndReopenWithQuestion()
	{
		GameObject teach = null, bg = null, next = null, x = null, ask = null;
		Engine.RegisterScene("Map", () =>
		{
			Gui();
			teach = Obj("Teach");
			bg = Sprite("pauseBG");
			next = Button("Teach_Next", new Vector3(3, -3, 5));
			x = Button("Teach_X", new Vector3(3, 3, 5));
			ask = Button("Setting_Question", new Vector3(-6, 3, 5));
			var t = Script<AI_GUIMapTeach>();
			t.Teach = teach; t.Teach_Next = next; t.Teach_X = x; t.pauseBG = bg;
		});
		// Press clicks a part, then allows 1.1 seconds for the slide to finish.
		void Press(GameObject b) { Click(cam, b); Engine.Run(1.1f); }
		Engine.LoadScene("Map");
		Engine.Run(1.1f);
		// With no progress saved, the help opens by itself on page 1 at x 0, and each Next slides
		// it 3 to the left.
		Assert.True(bg.activeSelf);
		Assert.Equal(0f, teach.transform.localPosition.x, 3);
		Press(next);
		Assert.Equal(-3f, teach.transform.localPosition.x, 3);
		Press(x);
		Assert.False(bg.activeSelf);
		Assert.Equal(3f, teach.transform.localPosition.x, 3);
		// Reopening after X returns to the page that was left at x -3, not to page 1.
		Press(ask);
		Assert.True(bg.activeSelf);
		Assert.Equal(-3f, teach.transform.localPosition.x, 3);
		Press(next);
		Press(next);
		Assert.Equal(-9f, teach.transform.localPosition.x, 3);
		// Next on the fourth page, at x -9, closes the help and moves it off to x 3, and the next
		// reopen starts on page 1.
		Press(next);
		Assert.False(AI_GUIMapTeach.isHelp);
		Assert.False(bg.activeSelf);
		Assert.Equal(3f, teach.transform.localPosition.x, 3);
		Press(ask); // the help reopens on page 1
		Assert.Equal(0f, teach.transform.localPosition.x, 3);

		// With progress 3 saved, reloading Map leaves the help shut. bg now refers to the new
		// scene's object, because the callback assigns it again.
		PlayerPrefs.SetInt("levelproccess", 3);
		Engine.LoadScene("Map");
		Engine.Step();
		Assert.False(bg.activeSelf);
	}
}
