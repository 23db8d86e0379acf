/*
 * Loads Level01 with a scene builder that gives AI_Level01 a straight four-node path, three lane
 * markers, note and crab prefabs, audio, hearts and a GUI camera. isHard picks Level01.csv or
 * Level01Easy.csv. Tests run time and feed keys, mouse swipes and touches. They check the
 * resampled path, the laid notes, lane x, jumps, attack clips, score sums and lives. Started runs
 * past the 1.5 s cut scene, so input tests begin with the run under way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level01Tests : GameTest
{
	/// <summary>Loads Level01 on a straight path along +z (nodes unevenly spaced), lanes R, C, L at x 6, 0, -6.</summary>
	static AI_Level01 Load(bool hard = true)
	{
		PlayerPrefs.SetInt("isHard", hard ? 1 : 0);
		AI_Level01 lv = null;
		Engine.RegisterScene("Level01", () =>
		{
			Cam("Main Camera", "MainCamera");
			var path = Script<iTweenPath>("path");
			path.pathName = "run01";
			// The node gaps are 60, 140 and 100, so equal steps along the path require resampling.
			path.nodes = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 0, 60), new Vector3(0, 0, 200), new Vector3(0, 0, 300) };
			var dummy = Obj("dummy");
			Obj("R", dummy.transform).transform.localPosition = new Vector3(6, 0, 0);
			Obj("C", dummy.transform);
			Obj("L", dummy.transform).transform.localPosition = new Vector3(-6, 0, 0);
			var character = Obj("character");
			lv = Script<AI_Level01>();
			// balancePoint 101 gives points 0 to 100, and 300 / 100 puts them 3 apart.
			lv.m_PathName = "run01"; lv.balancePoint = 101; lv.arrlenth = 40; lv.jumpForce = 30;
			lv.csv = Data("Level01.csv"); lv.easycsv = Data("Level01Easy.csv");
			// The dummy holding the R, C and L markers becomes a prefab, with C at its centre.
			lv.dummy = Engine.Prefab(dummy);
			lv.notesdummy = Obj("Notesdummy"); lv.notes = Obj("Notes");
			lv.createnotes = Engine.Prefab(Obj("note")); lv.createnotesLR = Engine.Prefab(Obj("noteLR")); lv.crab = Engine.Prefab(Obj("crab", null, typeof(AI_TargetIcon)));
			lv.newlife = Engine.Prefab(Sprite("heart")); lv.lifeMother = lv.lifeobj = Obj("lives");
			lv.hurtplane = Engine.Prefab(Sprite("hurt")); lv.GUICamera = Cam().gameObject;
			lv.bgm = Obj("bgm", null, typeof(AudioSource)).GetComponent<AudioSource>();
			lv.vocal = Obj("vocal", null, typeof(AudioSource)).GetComponent<AudioSource>();
			lv.character = character.transform;
			lv.player = Obj("player", character.transform, typeof(Animation));
			lv.girlPosition = Obj("girlPosition").transform;
			lv.crabfighter = Obj("crabfighter"); lv.cutSceneObj = Sprite("cutScene"); lv.loading = Obj("loading");
		});
		Engine.LoadScene("Level01");
		return lv;
	}

	[Fact]
	public void ChartIsLaidOnTheResampledPathAndTheRunStartsAfterTheCutScene()
	{
		var lv = Load();
		Engine.Step();
		// The path is resampled into 101 points 3 apart (its nodes are not evenly spaced), its ends pinned.
		Assert.Equal(Vector3.zero, lv.m_UniLenPath[0]);
		Assert.Equal(new Vector3(0, 0, 300), lv.m_UniLenPath[100]);
		for (int k = 1; k < 100; k++) Assert.InRange(lv.m_UniLenPath[k].z, 3 * k - 0.1f, 3 * k + 0.1f);
		// Data rows: 4 "1,,,a" R ground, 10 "2,,,a" R jump, 16 "1,1,1,a", 20 "1,,,b" crab R, 24 ",,1,b" crab L.
		var notes = GameObject.Find("Notes").transform;
		// 21 notes are expected under Notes, named "0" to "20" in order.
		Assert.Equal(21, notes.childCount);
		Assert.Equal(Enumerable.Range(0, 21).Select(i => i.ToString()), Enumerable.Range(0, 21).Select(i => notes.GetChild(i).name));
		void At(int n, int row, float x, float y)
		{
			var p = AI_Level01.child[n].transform.position;
			// z is checked to whole units at 300·row/41: row 4 gives 29.3 and row 24 gives 175.6.
			// Ground notes sit at y 2, the jump note at 6 and crabs at 0.
			Assert.Equal(x, p.x, 2); Assert.Equal(y, p.y, 2); Assert.Equal(300f * row / 41, p.z, 0);
		}
		// Row 16, "1,1,1", lays three notes at R, C and L in slots 6, 7 and 8.
		At(0, 4, 6, 2); At(1, 6, 0, 2); At(2, 8, -6, 2); At(3, 10, 6, 6); At(6, 16, 6, 2); At(7, 16, 0, 2); At(8, 16, -6, 2);
		At(9, 20, 6, 0); At(11, 24, -6, 0);
		// A crab (laid by AI_Level01.Start) faces the main camera (at the origin) from frame 1: its Start ran before its Update.
		var crab = AI_Level01.child[9].transform;
		Assert.True((crab.forward - (Vector3.zero - crab.position).normalized).magnitude < 0.01f);
		// Notesdummy is gone once the chart is laid.
		Assert.Null(GameObject.Find("Notesdummy"));
		// The music and the run start 1.5 s in.
		Engine.Run(1.3f);
		Assert.False(lv.bgm.isPlaying);
		float z = lv.character.position.z;
		Engine.Run(0.3f);
		Assert.True(lv.bgm.isPlaying && lv.vocal.isPlaying);
		Engine.Run(1f);
		// One second of running covers 50 to 70 units of z.
		Assert.InRange(lv.character.position.z - z, 50f, 70f);
		Engine.Press(KeyCode.D);
		Engine.Run(1f);
		Assert.Equal(6f, lv.player.transform.localPosition.x, 1);
		// Life 0 loads Result on the next frame.
		AI_ScoreSystem.life = 0;
		Engine.Step();
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}

	/// <summary>Loads the level and runs past the 1.5 s cut scene.</summary>
	static AI_Level01 Started(bool hard = true)
	{
		var lv = Load(hard);
		Engine.Run(1.6f);
		return lv;
	}

	static void Swipe(float dx, float dy)
	{
		// Press at the centre, hold one frame, then release offset. Callers step again to read the
		// release.
		var c = new Vector3(640, 360, 0);
		Engine.MouseDown(0, c);
		Engine.Step();
		Engine.MouseUp(0, c + new Vector3(dx, dy, 0));
	}

	[Fact]
	public void KeysArrowsAndSwipesChangeLaneWithinTheThreeLanes()
	{
		var lv = Started();
		System.Action a = () => Engine.Press(KeyCode.A), d = () => Engine.Press(KeyCode.D),
			left = () => Engine.Press(KeyCode.LeftArrow), right = () => Engine.Press(KeyCode.RightArrow),
			sl = () => Swipe(-150, 20), sr = () => Swipe(150, -20), small = () => Swipe(80, 0);
		// Each input is tried at its lane limit, then the lane is checked one step back.
		foreach (var (input, x) in new[] { (a, -6), (a, -6), (d, 0), (left, -6), (left, -6), (sr, 0), (sl, -6), (sl, -6), (right, 0),
			(d, 6), (d, 6), (sl, 0), (right, 6), (right, 6), (a, 0), (sr, 6), (sr, 6), (left, 0), (small, 0) })
		{
			input();
			Engine.Run(0.5f);
			Assert.Equal(x, lv.player.transform.localPosition.x, 1);
		}
	}

	[Fact]
	public void WAndSwipeUpJumpOnlyFromTheGround()
	{
		var lv = Started();
		var anim = lv.player.animation;
		Engine.Press(KeyCode.W);
		Engine.Run(0.2f);
		Assert.True(lv.player.transform.position.y > 1);
		Engine.Press(KeyCode.W);
		Engine.Step();
		// A second W in the air plays no second Jump.
		Assert.Single(anim.played, "Jump");
		Assert.True(RunUntil(() => AI_Level01.jumpState == 0, 3));
		Engine.Step();
		Assert.Equal(0, lv.player.transform.position.y, 3);
		// Back on the ground, an upward swipe of 100 jumps.
		Swipe(0, 100);
		Engine.Step();
		Assert.Equal(2, anim.played.Count(c => c == "Jump"));
		Assert.True(lv.player.transform.position.y > 0);
	}

	[Fact]
	public void ClickTapSAndRightClickAttack()
	{
		var lv = Started();
		var anim = lv.player.animation;
		// A swipe is no click, and a click after a short drag is one.
		Swipe(150, -20);
		Engine.Step();
		Assert.DoesNotContain("Attack", anim.played);
		Swipe(80, 0);
		Engine.Step();
		var c = new Vector3(640, 360, 0);
		Engine.MouseDown(0, c);
		Engine.Step();
		Engine.MouseUp(0, c);
		Engine.Step();
		Assert.Equal("Attack", anim.current);
		Assert.True(lv.crabfighter.activeSelf);
		// The fighter is put away when the run clip comes back.
		Engine.Run(1.1f);
		Assert.Equal("Run", anim.current);
		Assert.False(lv.crabfighter.activeSelf);
		// A right-button release attacks with Attack_S.
		Engine.MouseUp(1, c);
		Engine.Step();
		Assert.Equal("Attack_S", anim.current);
		Assert.True(lv.crabfighter.activeSelf);
		Engine.Run(1.1f);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Assert.Equal("Attack", anim.current);
		Assert.True(lv.crabfighter.activeSelf);
		Engine.Run(1.1f);
		Application.platform = RuntimePlatform.Android;
		// On Android a touch that begins attacks without waiting for its end.
		Engine.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(640, 360) });
		Engine.Step();
		Assert.Equal("Attack", anim.current);
		Assert.True(lv.crabfighter.activeSelf);
	}

	[Theory]
	[InlineData(true, 9)]
	[InlineData(false, 10)]
	public void ScoreIsNotesHitsBestComboAndReach(bool hard, int reach)
	{
		Started(hard);
		// The hard and easy charts hold 153 and 147 notes.
		Assert.Equal(hard ? 153 : 147, AI_ScoreSystem.notesum);
		AI_ScoreSystem.notescore = 2000; AI_ScoreSystem.hitscore = 5000;
		AI_ScoreSystem.notecount = 10; AI_ScoreSystem.hitcount = 5;
		AI_ScoreSystem.combo = 12;
		Engine.Step();
		AI_ScoreSystem.combo = 3;
		Engine.Step();
		// maxcombo keeps 12 after the combo drops to 3.
		Assert.Equal(12, AI_ScoreSystem.maxcombo);
		Assert.Equal(reach, AI_ScoreSystem.reach);
		// Score is notescore + hitscore + 200·maxcombo + reach. For hard, 2000 + 5000 + 2400 + 9 =
		// 9409.
		Assert.Equal(2000 + 5000 + 12 * 200 + reach, AI_ScoreSystem.score);
	}

	[Fact]
	public void LivesLostShowTheHurtOverlayAndEvery25ComboGivesOneUpToFive()
	{
		var lv = Started();
		var lives = lv.lifeMother.transform;
		Assert.Equal(new[] { "life1", "life2", "life3" }, Enumerable.Range(0, 3).Select(i => lives.GetChild(i).name));
		AI_ScoreSystem.combo = 25;
		Engine.Run(1f);
		// A combo of 25 adds a life, from 3 to 4.
		Assert.Equal(4, AI_ScoreSystem.life);
		// The new heart eases in (slowly at first) to x 0.6.
		var heart = lives.Find("life4");
		// The new heart starts right of x 0.75 and eases to (0.6, -0.8).
		Assert.InRange(heart.localPosition.x, 0.75f, 0.8f);
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(0.6f, -0.8f, 0), heart.localPosition);
		AI_ScoreSystem.combo = 50;
		Engine.Step();
		AI_ScoreSystem.combo = 75;
		Engine.Step();
		// Combos of 50 and 75 each add one, stopping at 5 lives and 5 hearts.
		Assert.Equal(5, AI_ScoreSystem.life);
		Assert.Equal(5, lives.childCount);
		Assert.Equal(0, lv.GUICamera.transform.childCount);
		// A new streak counts from 25 again.
		AI_ScoreSystem.combo = 1;
		Engine.Step();
		AI_ScoreSystem.life = 4;
		Engine.Step();
		AI_ScoreSystem.life = 3;
		Engine.Step();
		// Each life lost puts one hurt overlay under the GUI camera, so two losses give two.
		Assert.Equal(2, lv.GUICamera.transform.childCount);
		AI_ScoreSystem.combo = 25;
		Engine.Step();
		// After the combo fell to 1, reaching 25 again adds one life, and gaining it adds no
		// overlay.
		Assert.Equal(4, AI_ScoreSystem.life);
		Assert.Equal(2, lv.GUICamera.transform.childCount);
		Assert.Equal("Level01", Engine.loadedScenes.Last());
	}
}
