/*
 * Tests for the pause menu of Level01. LoadLevel registers a Level01 scene whose GUI parts each
 * carry their own AI_GUIpauseMenu, plus a Loading scene, then saves Current 1 and loads Level01.
 * With run set, RunLevel01 also wires an AI_Level01 on a 300-unit path so the run and its music
 * can be checked. Press clicks a part and lets 2.1 seconds pass for the slides to end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	Camera cam;
	AudioSource sound;
	GameObject bg, botton, resume, restart, help, menu, page, next, x;

	GameObject Part(string name, float px, float py, bool button = true)
	{
		var go = button ? Button(name, new Vector3(px, py, 5)) : Sprite(name);
		go.AddComponent<AI_GUIpauseMenu>();
		return go;
	}

	/// <summary>
	/// This is set only when LoadLevel is called with run true.
	/// </summary>
	AI_Level01 lv;

	void LoadLevel(bool run = false)
	{
		Engine.RegisterScene("Level01", () =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUI>();
			// RunLevel01 is called after the GUI camera is made, because it hands cam to the
			// level.
			if (run) RunLevel01();
			sound = Obj("buttonSound", null, typeof(AudioSource)).GetComponent<AudioSource>();
			bg = Part("pauseBG", 0, 0, false);
			botton = Part("pauseBotton", 1.85f, 4);
			resume = Part("pauseResume", 1.1f, 2);
			restart = Part("pauseRestart", 1.25f, 0.5f);
			help = Part("pauseHelp", 1.25f, -1);
			menu = Part("pauseMenu", 1.25f, -2.5f);
			var panel = Obj("HelpPanel");
			panel.transform.position = new Vector3(0, 0, 5);
			page = Part("Help", 4, 0, false);
			next = Part("Nextbotton", 4, -3.5f);
			x = Part("Xbotton", 4, 3.5f);
			// The help page, Next and X move with the panel at depth 5, and X() reads their local
			// x inside it.
			foreach (var go in new[] { page, next, x }) go.transform.parent = panel.transform;
		});
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		// Current 1 makes the Loading scene go back to Level01 on restart.
		PlayerPrefs.SetInt("Current", 1);
		Engine.LoadScene("Level01");
		Engine.Step();
	}

	void RunLevel01()
	{
		Cam("Main Camera", "MainCamera");
		var path = Script<iTweenPath>("path");
		path.pathName = "run01";
		path.nodes = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 300) };
		var dummy = Obj("dummy");
		foreach (var (lane, lx) in new[] { ("R", 6), ("C", 0), ("L", -6) })
			Obj(lane, dummy.transform).transform.localPosition = new Vector3(lx, 0, 0);
		lv = Script<AI_Level01>();
		lv.m_PathName = "run01"; lv.balancePoint = 101; lv.arrlenth = 40;
		lv.csv = lv.easycsv = Data("Level01.csv");
		lv.dummy = Engine.Prefab(dummy);
		lv.notesdummy = Obj("Notesdummy"); lv.notes = Obj("Notes");
		lv.createnotes = lv.createnotesLR = lv.crab = Engine.Prefab(Obj("note"));
		lv.newlife = lv.hurtplane = Engine.Prefab(Sprite("heart")); lv.lifeMother = lv.lifeobj = Obj("lives");
		lv.GUICamera = cam.gameObject;
		lv.bgm = Obj("bgm", null, typeof(AudioSource)).audio;
		lv.vocal = Obj("vocal", null, typeof(AudioSource)).audio;
		lv.character = Obj("character").transform;
		lv.player = Obj("player", lv.character, typeof(Animation));
		lv.girlPosition = Obj("girlPosition").transform;
		lv.crabfighter = Obj("crabfighter"); lv.cutSceneObj = Sprite("cutScene"); lv.loading = Obj("loading");
	}

	void Press(GameObject button)
	{
		Click(cam, button);
		Engine.Run(2.1f);
	}

	static float X(GameObject go) => go.transform.localPosition.x;

	[Fact]
	public void PauseSlidesTheButtonsInAndResumeSlidesThemOut()
	{
		LoadLevel();
		// Before any pause the parts rest 5 to the right of where they were placed, so resume sits
		// at 6.1 instead of 1.1.
		Assert.Equal(6.1f, X(resume), 3);
		Press(botton);
		Assert.True(AI_GUIpauseMenu.isPause);
		Assert.Equal(2.85f, X(botton), 2);
		Assert.Equal(1.19f, X(resume), 2);
		Assert.Equal(1.27f, X(menu), 2);
		Assert.Equal(1f, bg.renderer.material.color.a, 2);
		Press(resume);
		Assert.False(AI_GUIpauseMenu.isPause);
		Assert.Equal(1.85f, X(botton), 2);
		Assert.Equal(6.1f, X(resume), 2);
		Assert.Equal(6.25f, X(restart), 2);
		Assert.Equal(0f, bg.renderer.material.color.a, 2);
		// Each of the two clicks played the button sound once.
		Assert.Equal(2, sound.playCount);
	}

	[Fact]
	public void PauseStopsTheRunAndItsMusicAndResumeRestartsThem()
	{
		LoadLevel(run: true);
		Engine.Run(2);
		Assert.True(lv.bgm.isPlaying && lv.vocal.isPlaying);
		Press(botton);
		float z = lv.character.position.z;
		Engine.Run(1);
		// The character's z stays fixed through a second of pause, and 2.1 seconds after resume it
		// is more than 10 further on.
		Assert.Equal(z, lv.character.position.z);
		Assert.False(lv.bgm.isPlaying || lv.vocal.isPlaying);
		Press(resume);
		Assert.True(lv.bgm.isPlaying && lv.vocal.isPlaying);
		Assert.True(lv.character.position.z > z + 10);
	}

	[Fact]
	public void HelpPagesCycleAndXClosesHelp()
	{
		LoadLevel();
		Press(botton);
		Press(help);
		Assert.True(AI_GUIpauseMenu.isHelp);
		// Opening help slides the help button out to 6.25 and brings Next and X in. Each Next then
		// moves the page 4 to the left, wrapping from page 3 back to 0.
		Assert.Equal(6.25f, X(help), 2);
		Assert.Equal(0.19f, X(next), 2);
		Assert.Equal(-0.35f, X(x), 2);
		foreach (var (state, at) in new[] { (2, -4f), (3, -8f), (1, 0f) })
		{
			Press(next);
			Assert.Equal(state, AI_GUIpauseMenu.helpmenustate);
			Assert.Equal(at, X(page), 2);
		}
		Press(x);
		Assert.False(AI_GUIpauseMenu.isHelp);
		// X closes help and returns the page and Next to their starting x of 4.
		Assert.Equal(4f, X(page), 2);
		Assert.Equal(4f, X(next), 2);
	}

	[Theory]
	[InlineData("pauseRestart", "Level01")]
	[InlineData("pauseMenu", "Map")]
	public void RestartReloadsTheLevelAndMenuGoesToTheMap(string button, string scene)
	{
		LoadLevel();
		Press(botton);
		Click(cam, button == "pauseMenu" ? menu : restart);
		Engine.Run(0.2f);
		Assert.False(AI_GUIpauseMenu.isPause);
		// Either choice ends the pause and passes through the Loading scene before the target
		// scene.
		Assert.Equal(new[] { "Level01", "Loading", scene }, Engine.loadedScenes);
	}
}
