/*
 * Checks AI_Level04 on a hand-built hard-mode scene whose run path is a straight line along +z,
 * and AI_Tower's colour fade. Load registers a builder that wires the AI_Level04 fields and then
 * loads the scene; the first test steps once so the resampled path and the chart exist before it
 * reads them. That test follows one run through note placement, music start, lane change, jump,
 * attack, scoring, healing, hurt and defeat. The second places towers at three heights and moves a
 * tagged player up past 240 to start their fade.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level04Tests : GameTest
{
	/// <summary>Loads Level04 (hard) on a straight path along +z, 300 long, lanes R, C, L at x 6, 0, -6.</summary>
	static AI_Level04 Load()
	{
		// Hard mode, so the chart comes from csv rather than easycsv.
		PlayerPrefs.SetInt("isHard", 1);
		AI_Level04 lv = null;
		Engine.RegisterScene("Level04", () =>
		{
			Cam("Main Camera", "MainCamera");
			var path = Script<iTweenPath>("path");
			path.pathName = "run04";
			path.nodes = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(0, 0, 300) };
			var dummy = Obj("dummy");
			Obj("R", dummy.transform).transform.localPosition = new Vector3(6, 0, 0);
			Obj("C", dummy.transform);
			Obj("L", dummy.transform).transform.localPosition = new Vector3(-6, 0, 0);
			var character = Obj("character");
			lv = Script<AI_Level04>();
			// With balancePoint 101 the path is resampled into m_UniLenPath indices 0 to 100,
			// checked by the first test.
			lv.m_PathName = "run04"; lv.balancePoint = 101; lv.arrlenth = 40; lv.jumpForce = 30;
			lv.csv = Data("Level04.csv"); lv.easycsv = Data("Level04Easy.csv");
			// The dummy with its R, C and L lane children is handed to AI_Level04 as a prefab.
			lv.dummy = Engine.Prefab(dummy);
			lv.notesdummy = Obj("Notesdummy"); lv.notes = Obj("Notes");
			var note = Obj("note", null, typeof(BoxCollider), typeof(AI_noteForLevel07));
			note.GetComponent<AI_noteForLevel07>().space = Engine.Prefab(Obj("space"));
			lv.createnotes = lv.createnotesLR = Engine.Prefab(note); lv.crab = Engine.Prefab(Obj("crab"));
			lv.newlife = Engine.Prefab(Sprite("heart")); lv.lifeMother = lv.lifeobj = Obj("lives");
			lv.hurtplane = Engine.Prefab(Sprite("hurt")); lv.GUICamera = Cam().gameObject;
			lv.bgm = Obj("bgm", null, typeof(AudioSource)).GetComponent<AudioSource>();
			lv.transport = Obj("transport", null, typeof(AudioSource)).GetComponent<AudioSource>();
			lv.camera = Obj("camera"); lv.portal = Obj("portal");
			lv.character = character.transform;
			lv.player = Obj("player", character.transform, typeof(Animation));
			Obj("girl", lv.player.transform, typeof(BoxCollider)).transform.localScale = new Vector3(30, 30, 5); // takes every lane
			lv.girlPosition = Obj("girlPosition").transform;
			lv.crabfighter = Obj("crabfighter"); lv.cutSceneObj = Sprite("cutScene"); lv.loading = Obj("loading");
		});
		Engine.LoadScene("Level04");
		return lv;
	}

	[Fact]
	public void RunsItsOwnChartAsLevel01Does()
	{
		var lv = Load();
		Engine.Step();
		// Index 100 is the path's end and index 50 lies near z 150, half its length, so the points
		// are spread evenly by distance.
		Assert.Equal(new Vector3(0, 0, 300), lv.m_UniLenPath[100]);
		Assert.InRange(lv.m_UniLenPath[50].z, 149.9f, 150.1f);
		// Rows: 4 "1,,,note" R, 6 C, 10 "2,,,note" R high, 18 ink (nothing), 20 "1,,,crab" R, 22 crab C.
		Assert.Equal(21, GameObject.Find("Notes").transform.childCount);
		void At(int n, int row, float x, float y)
		{
			var p = AI_Level04.child[n].transform.position;
			// Row r must lie at z 300 * r / 41 to the nearest unit; row 4 comes out near 29.3.
			Assert.Equal(x, p.x, 2); Assert.Equal(y, p.y, 2); Assert.Equal(300f * row / 41, p.z, 0);
		}
		At(0, 4, 6, 3); At(1, 6, 0, 2); At(3, 10, 6, 6.5f); At(9, 20, 6, 1.5f); At(10, 22, 0, -1); At(20, 38, 0, 2);
		Assert.Equal(385, AI_ScoreSystem.notesum);
		Assert.Equal(4, PlayerPrefs.GetInt("Current"));
		// The music is still silent at 1.3 s and playing by 1.6 s.
		Engine.Run(1.3f);
		Assert.False(lv.bgm.isPlaying);
		Engine.Run(0.3f);
		Assert.True(lv.bgm.isPlaying);
		float z = lv.character.position.z;
		Engine.Press(KeyCode.A);
		Engine.Run(1f);
		// One second of running covers 50 to 70 units of z, and A moves the player to the L lane
		// at x -6.
		Assert.InRange(lv.character.position.z - z, 50f, 70f);
		Assert.Equal(-6f, lv.player.transform.localPosition.x, 1);
		// the notes met so far are taken and their slots emptied, so the far-object check goes on
		Assert.Equal(new[] { "space", "space" }, AI_Level04.child.Take(2).Select(c => c.name));
		Engine.Press(KeyCode.W);
		Engine.Run(0.2f);
		Assert.True(lv.player.transform.position.y > 1);
		Engine.Run(2f);
		// A click attacks; the fighter is put away 0.2 s later.
		var c = new Vector3(640, 360, 0);
		Engine.MouseDown(0, c);
		Engine.Step();
		Engine.MouseUp(0, c);
		Engine.Step();
		Assert.Equal("Attack", lv.player.animation.current);
		Assert.True(lv.crabfighter.activeSelf);
		// 0.25 s is past the 0.2 s after which the fighter is put away.
		Engine.Run(0.25f);
		Assert.False(lv.crabfighter.activeSelf);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Assert.True(lv.crabfighter.activeSelf);
		// Score fields are set by hand; 0.1 s later the score is notescore + hitscore + combo *
		// 200 + reach, with reach 5 here.
		AI_ScoreSystem.notescore = 2000; AI_ScoreSystem.hitscore = 1000; AI_ScoreSystem.notecount = 10; AI_ScoreSystem.hitcount = 10;
		AI_ScoreSystem.combo = 25;
		Engine.Run(0.1f);
		Assert.Equal(2000 + 1000 + 25 * 200 + 5, AI_ScoreSystem.score);
		// Combo 25 heals once, 3 lives to 4, and adds a fourth heart.
		Assert.Equal(4, AI_ScoreSystem.life);
		Assert.Equal(4, lv.lifeMother.transform.childCount);
		// Losing a life puts one hurt overlay under the GUI camera; zero lives then loads Result.
		AI_ScoreSystem.life = 3;
		Engine.Step();
		Assert.Equal(1, lv.GUICamera.transform.childCount);
		AI_ScoreSystem.life = 0;
		Engine.Step();
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}

	[Fact]
	public void TowersBetween240And264TurnGreyOnceThePlayerClimbsPast240()
	{
		var player = Obj("player");
		player.tag = "Player";
		Renderer Tower(float y)
		{
			var t = Sprite("tower");
			t.transform.position = new Vector3(0, y, 0);
			t.AddComponent<AI_Tower>();
			return t.renderer;
		}
		// Towers below, inside and above the 240 to 264 band.
		Renderer low = Tower(100), mid = Tower(250), high = Tower(300);
		Color grey = new Color(0.8f, 0.8f, 0.8f, 1);
		// At y 200 the player is below 240: the tower at 300 is already grey, the one at 250 still
		// white.
		player.transform.position = new Vector3(0, 200, 0);
		Engine.Run(1f);
		Assert.Equal(grey, high.material.color);
		Assert.Equal(Color.white, mid.material.color);
		player.transform.position = new Vector3(0, 241, 0);
		// Past 240 the tower at 250 fades: its blue is 0.9 after 4 s, halfway from 1 to 0.8, and
		// fully grey by 8.1 s, while the one at 100 stays white.
		Engine.Run(4f);
		Assert.Equal(0.9f, mid.material.color.b, 2);
		Engine.Run(4.1f);
		Assert.Equal(grey, mid.material.color);
		Assert.Equal(Color.white, low.material.color);
	}
}
