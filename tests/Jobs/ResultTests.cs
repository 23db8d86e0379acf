/*
 * Drives a level's end through to the Result screen and checks what it saves and shows. Scenes
 * registers hand-built Level02, Result and Loading scenes, whose objects the game scripts look up
 * by name. ClearLevel02 walks Level02 into its ending and on to Result's first frame. Each test
 * first seeds PlayerPrefs and the AI_ScoreSystem statics. It then reads the saved keys, the digit
 * texture offsets, the badge moved to x = 0 and the result girl's state, and ends by pressing a
 * Result button to check which scenes load next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>
	/// Shown joins, in this order, the badges moved onto x = 0, so an expected single letter means
	/// exactly one badge is on screen.
	/// </summary>
	static readonly string[] Badges = { "S", "A", "B", "C", "X" };
	/// <summary>
	/// Set by the scene builders when their scene loads, so these are only valid after the matching
	/// LoadScene.
	/// </summary>
	Camera cam;
	GameObject runner;
	AI_GUIResultGirl girl;

	void Scenes()
	{
		Engine.RegisterScene("Level02", () =>
		{
			// The ending trigger sits at the origin; runner starts at x = 3 and ClearLevel02 moves
			// it onto the trigger.
			Button("end", Vector3.zero).AddComponent<AI_Level02Ending>();
			runner = Button("girl", new Vector3(3, 0, 0));
		});
		Engine.RegisterScene("Result", () =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUI>();
			Obj("buttonSound", null, typeof(AudioSource));
			Button("GUI_Result_Next", new Vector3(-3, -3, 5));
			Button("GUI_Result_Again", new Vector3(3, -3, 5));
			// Every digit, the icon and each badge starts off screen at x = 10, so Shown and the
			// Icon check see only what the Result scripts move.
			foreach (var n in new[] { "ScoreNumberSingle", "ScoreNumberTen", "ScoreNumberHundered", "ScoreNumberThou", "ScoreNumberTenThousand", "ComboNumberSingle", "ComboNumberTen", "ComboNumberHundred", "Icon" }.Concat(Badges))
				Sprite(n).AddComponent<AI_GUIresult>().transform.position = new Vector3(10, 1, 0);
			// Two materials, because the tests read the girl's face texture from the second one.
			Sprite("Object010").renderer.materials = new[] { new Material(), new Material() };
			girl = Obj("ResultGirl", null, typeof(Animation)).AddComponent<AI_GUIResultGirl>();
			girl.face = new[] { new Texture(), new Texture() };
			girl.cry = Obj("cry"); girl.win = Obj("win"); girl.lose = Obj("lose");
			// All three start hidden so each test can tell which ones the result girl turns on.
			foreach (var g in new[] { girl.cry, girl.win, girl.lose }) g.SetActive(false);
		});
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
	}

	/// <summary>Level02 run to its end trigger, on to the Result scene and its first frame.</summary>
	void ClearLevel02()
	{
		Scenes();
		Engine.LoadScene("Level02");
		Engine.Step();
		// The runner is moved onto the trigger, and the next step must set AI_Level02.ending.
		runner.transform.position = Vector3.zero;
		Engine.Step();
		Assert.True(AI_Level02.ending);
		// The scene must still be Level02 after 1.4 s and Result within another 0.2 s, which pins
		// the scene change to that window.
		Engine.Run(1.4f);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.True(RunUntil(() => Application.loadedLevelName == "Result", 0.2f));
		// One more frame so the Result scripts have run before any assert.
		Engine.Step();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static Vector2 Offset(string name) => Find(name).renderer.material.GetTextureOffset("_MainTex");
	/// <summary>
	/// The Result script marks the rank by moving that badge to x = 0; with only S there, this
	/// returns "S".
	/// </summary>
	static string Shown() => string.Concat(Badges.Where(b => Find(b).transform.position.x == 0));

	[Fact]
	public void ClearedLevelSavesItsRecordAndResultShowsItThenNextGoesToTheMap()
	{
		// Hard mode writes the record under unprefixed keys such as Level02Score, while the easy
		// test expects Easy-prefixed ones.
		PlayerPrefs.SetInt("isHard", 1);
		PlayerPrefs.SetInt("levelproccess", 5);
		AI_ScoreSystem.score = 12391;
		AI_ScoreSystem.maxcombo = 60;
		AI_ScoreSystem.reach = 4;
		AI_ScoreSystem.life = 2;
		ClearLevel02();
		Assert.Equal(12391, PlayerPrefs.GetInt("Level02Score"));
		Assert.Equal(60, PlayerPrefs.GetInt("Level02Combo"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level02Reach"));
		Assert.Equal("s", PlayerPrefs.GetString("Level02Rank"));
		Assert.Equal("Level02", PlayerPrefs.GetString("lastLevel"));
		// The record is shown even when the live values are gone.
		Assert.Equal(new Vector2(0.1f, 0.8f), Offset("ScoreNumberSingle"));
		// A digit d shows at y offset 0.9 − 0.1·d. For 12391 that gives ones 1 → 0.8, tens 9 → 0,
		// hundreds 3 → 0.6, thousands 2 → 0.7 and ten-thousands 1 → 0.8.
		Assert.Equal(new Vector2(0.1f, 0f), Offset("ScoreNumberTen"));
		Assert.Equal(new Vector2(0.1f, 0.6f), Offset("ScoreNumberHundered"));
		Assert.Equal(new Vector2(0.1f, 0.7f), Offset("ScoreNumberThou"));
		Assert.Equal(new Vector2(0.1f, 0.8f), Offset("ScoreNumberTenThousand"));
		Assert.Equal(new Vector2(0, 0.9f), Offset("ComboNumberSingle"));
		Assert.Equal(new Vector2(0, 0.3f), Offset("ComboNumberTen"));
		// Combo 60 has no hundreds digit, and that sprite is expected at (1, 0) rather than at any
		// digit's offset.
		Assert.Equal(new Vector2(1, 0), Offset("ComboNumberHundred"));
		Assert.Equal("S", Shown());
		// A hard clear raises levelproccess from 5 to 6 and sets the map's tagstate to the same
		// value.
		Assert.Equal(6, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(6, AI_GUImapPath.tagstate);
		// A win plays Win, puts face[0] on Object010's second material and shows only the win
		// object.
		Assert.Equal("Win", girl.animation.current);
		Assert.Same(girl.face[0], Find("Object010").renderer.materials[1].GetTexture("_MainTex"));
		Assert.True(girl.win.activeSelf && !girl.lose.activeSelf && !girl.cry.activeSelf);
		Engine.Run(2f);
		// Two seconds on, the icon has moved from x = 10 to near the origin.
		Assert.InRange(Find("Icon").transform.position.x, 0f, 0.5f);
		Click(cam, Find("GUI_Result_Next"));
		Engine.Step();
		// Next leads through Loading to Map.
		Assert.Equal(new[] { "Level02", "Result", "Loading", "Map" }, Engine.loadedScenes);
	}

	[Fact]
	public void EasyClearKeepsAHigherStoredProgress()
	{
		// Stored progress 8 is above the 6 this clear would set, so it must be kept.
		PlayerPrefs.SetInt("levelproccess", 8);
		AI_ScoreSystem.score = 1250;
		AI_ScoreSystem.maxcombo = 10;
		// isHard is never set here, so the run counts as easy and is expected to rank c.
		AI_ScoreSystem.notesum = 137;
		ClearLevel02();
		Assert.Equal(1250, PlayerPrefs.GetInt("EasyLevel02Score"));
		// Easy records go to Easy-prefixed keys, and the hard key must not appear.
		Assert.False(PlayerPrefs.HasKey("Level02Score"));
		Assert.Equal("c", PlayerPrefs.GetString("EasyLevel02Rank"));
		Assert.Equal(new Vector2(0.1f, 0.4f), Offset("ScoreNumberTen"));
		Assert.Equal("C", Shown());
		Assert.Equal(8, PlayerPrefs.GetInt("levelproccess"));
		// tagstate still becomes 6 even though levelproccess keeps 8.
		Assert.Equal(6, AI_GUImapPath.tagstate);
	}

	[Fact]
	public void EndingRecordShowsInEasyModeToo()
	{
		// The ED scene's Load message reaches Result without Level02; isHard is unset, yet the
		// record is still expected to show, with rank S and levelproccess 12.
		Scenes();
		AI_EDAnimation ed = null;
		Engine.RegisterScene("ED", () =>
		{
			ed = Script<AI_EDAnimation>();
			ed.whitePlane = Sprite("whitePlane");
			ed.squid = ed.girl = ed.mCamera = Obj("actor");
		});
		Engine.LoadScene("ED");
		AI_ScoreSystem.score = 15291;
		AI_ScoreSystem.maxcombo = 58;
		ed.gameObject.SendMessage("Load");
		Assert.True(RunUntil(() => Application.loadedLevelName == "Result", 2.2f));
		Engine.Step();
		// For 15291 the thousands digit 5 gives 0.4, and for combo 58 the ones digit 8 gives 0.1.
		Assert.Equal(new Vector2(0.1f, 0.4f), Offset("ScoreNumberThou"));
		Assert.Equal(new Vector2(0, 0.1f), Offset("ComboNumberSingle"));
		Assert.Equal("S", Shown());
		Assert.Equal(12, PlayerPrefs.GetInt("levelproccess"));
	}

	[Fact]
	public void DefeatShowsTheLiveRunWithXAndAgainReplaysTheLevel()
	{
		// A defeat (life 0) shows the live score 4321, not the stored Level01Score of 999999.
		PlayerPrefs.SetInt("isHard", 1);
		PlayerPrefs.SetInt("Current", 2);
		PlayerPrefs.SetString("lastLevel", "Level01");
		PlayerPrefs.SetInt("Level01Score", 999999);
		AI_GUImapPath.tagstate = 3;
		AI_ScoreSystem.life = 0;
		AI_ScoreSystem.score = 4321;
		AI_ScoreSystem.maxcombo = 12;
		Scenes();
		Engine.LoadScene("Result");
		Engine.Step();
		// For 4321, ones 1 → 0.8 and thousands 4 → 0.5; for combo 12, ones 2 → 0.7.
		Assert.Equal(new Vector2(0.1f, 0.8f), Offset("ScoreNumberSingle"));
		Assert.Equal(new Vector2(0.1f, 0.5f), Offset("ScoreNumberThou"));
		Assert.Equal(new Vector2(0, 0.7f), Offset("ComboNumberSingle"));
		Assert.Equal("X", Shown());
		// A defeat moves no progress: levelproccess stays at its unset 0 and tagstate stays at 3.
		Assert.Equal(0, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(3, AI_GUImapPath.tagstate);
		Assert.Equal("Lose", girl.animation.current);
		Assert.Same(girl.face[1], Find("Object010").renderer.materials[1].GetTexture("_MainTex"));
		Assert.True(girl.lose.activeSelf && girl.cry.activeSelf && !girl.win.activeSelf);
		// Again replays Level02 through Loading, not the stored lastLevel Level01.
		Click(cam, Find("GUI_Result_Again"));
		Engine.Step();
		Assert.Equal(new[] { "Result", "Loading", "Level02" }, Engine.loadedScenes);
	}
}
