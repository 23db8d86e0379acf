/*
 * Tests AI_Level06 and its helpers on hand-built scenes. Load wires the AI_Level06 fields and,
 * when asked, the note and road creators fed from CSV data; Play loads without charts and runs
 * until the music starts. Scene objects the tests inspect are kept in fields, and results are read
 * from statics such as AI_Level06.state, jumpState, child and the AI_ScoreSystem counters.
 * Separate tests build only the floor trigger, the event creators or the squid, to check the
 * respawn lane, the spawned events and the function-key states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Level06Tests : GameTest
{
	GameObject girl, mcam, white, squid, gui, lifeMother, sword, mother, splash, loading, cutScene, sound3;
	AudioSource bgm;

	/// <summary>
	/// Creates an object with the given components and sets its local position, which is its world
	/// position when parent is null.
	/// </summary>
	static GameObject At(string name, Transform parent, float x, float y, float z, params System.Type[] types)
	{
		var go = Obj(name, parent, types);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// An inactive object; the intro test checks which of these AI_Level06 turns on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var go = Obj(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>Level06 as its scene wires it: the charts' creators (when asked) on a circle of radius 100, the girl's track at 40.</summary>
	void Load(bool charts)
	{
		Engine.RegisterScene("Level06", () =>
		{
			var notes = Obj("Notes");
			// Without charts no notes or road are built, and Notes stays empty.
			if (charts)
			{
				var nc = Script<AI_Level06NoteCreater>();
				nc.csv = Data("Level06Notes.csv");
				nc.notes = notes.transform;
				// Lane markers sit 9 units left and right of centre, 100 ahead of the creator.
				nc.L = At("L", nc.transform, -9, 0, 100); nc.C = At("C", nc.transform, 0, 0, 100); nc.R = At("R", nc.transform, 9, 0, 100);
				var note = Obj("Note", null, typeof(BoxCollider), typeof(AI_noteForLevel07));
				note.GetComponent<AI_noteForLevel07>().space = Engine.Prefab(Obj("space"));
				// Every note kind clones one prefab, whose space prefab is what a taken note's
				// slot shows afterwards.
				nc.noteCreate = nc.noteCreateLR = nc.noteblofish = Engine.Prefab(note);
				// The blowfish, hit-floor and squid-changer events share one trigger prefab.
				nc.blofish = nc.hitfloor = nc.SquidTypeChanger = Engine.Prefab(Obj("Event", null, typeof(BoxCollider), typeof(AI_Level06Creater)));
				var pc = Script<AI_Level06PathCreater>();
				pc.csv = Data("Level06Road.csv");
				pc.road = Obj("Road").transform;
				pc.L = At("L", pc.transform, -9, 0, 100); pc.center = At("C", pc.transform, 0, 0, 100); pc.R = At("R", pc.transform, 9, 0, 100);
				// Four trash prefabs, each tagged sandyfloor.
				pc.trash = Enumerable.Range(0, 4).Select(i => { var t = Obj("Trash" + i); t.tag = "sandyfloor"; return Engine.Prefab(t); }).ToArray();
			}
			var lv = Script<AI_Level06>();
			mother = lv.animationCameraMother = Obj("AnimMother");
			lv.animationCamera = At("AnimCam", mother.transform, 0, 5, 0);
			lv.animationCameraLookAt = At("AnimLookAt", null, 0, 0, 50);
			lv.SplashWaves = Obj("Waves");
			splash = lv.SplashWaterAnimation = Hidden("SplashWater");
			lv.sound = Hidden("Sound1"); lv.sound2 = Hidden("Sound2"); sound3 = lv.sound3 = Hidden("Sound3");
			cutScene = lv.cutSceneObj = Obj("CutScene");
			loading = lv.loading = Obj("Loading");
			bgm = lv.bgm = Obj("BGM", null, typeof(AudioSource)).GetComponent<AudioSource>();
			lv.character = At("Character", null, 0, 0, 40).transform;
			girl = lv.player = Obj("girl", lv.character, typeof(Animation), typeof(BoxCollider));
			sword = lv.weapon = Obj("Sword");
			lv.SplashDown = lv.SplashStep = Engine.Prefab(Obj("Splash"));
			lv.cameraLookAt = At("CameraLookAt", null, 0, 0, 40);
			// The main camera starts inactive; the intro camera chain turns it on between 15.2 and
			// 15.4 s.
			mcam = lv.Mcamera = At("Main Camera", null, 0, 10, 20, typeof(Camera));
			mcam.tag = "MainCamera";
			mcam.SetActive(false);
			lv.cameraPath = new[] { At("P0", null, 0, 10, 20).transform, At("P1", null, 0, 20, 30).transform, At("P2", null, 0, 30, 40).transform };
			white = lv.WhitePlane = Sprite("White");
			// The white plane starts fully transparent; the ending brings its alpha to 1 before
			// Level07 loads.
			white.renderer.material.color = new Color(1, 1, 1, 0);
			lv.hurtplane = Engine.Prefab(Obj("Hurt"));
			gui = lv.GUICamera = Obj("GUICamera");
			lv.newlife = Engine.Prefab(Obj("Heart"));
			lifeMother = lv.lifeMother = Obj("Life");
			lv.lifeobj = Obj("LifeHud");
			squid = Obj("SquidHead", null, typeof(Animation));
			var s = squid.AddComponent<AI_Level06Squid>();
			s.RHand = Obj("RHand", null, typeof(Animation));
			s.LHand = Obj("LHand", null, typeof(Animation));
		});
		Engine.LoadScene("Level06");
	}

	void Play()
	{
		Load(false);
		// Fails the test unless the music starts within 18 s of loading.
		Assert.True(RunUntil(() => bgm.isPlaying, 18));
	}

	/// <summary>
	/// Presses at (600, 300) and releases dx, dy away over two steps.
	/// </summary>
	static void Swipe(float dx, float dy)
	{
		Engine.MouseDown(0, new Vector3(600, 300, 0));
		Engine.Step();
		Engine.MouseUp(0, new Vector3(600 + dx, 300 + dy, 0));
		Engine.Step();
	}

	/// <summary>
	/// A hole trigger with respawn points at x 1000, 1010 and 1020 and a single Ground collider at
	/// x 1000 + groundX; the tests show the lane follows the ground, so groundX 0 gives state 2, 10
	/// gives 1 and 20 gives 3.
	/// </summary>
	static GameObject FloorTrigger(float groundX)
	{
		var t = Obj("Hole", null, typeof(BoxCollider), typeof(AI_level06FloorTrigger));
		var f = t.GetComponent<AI_level06FloorTrigger>();
		// Where the girl is put back, (0, 0, 40).
		f.rebornCreate = At("Reborn", null, 0, 0, 40).transform;
		f.rebornC = At("RebornC", null, 1000, 10, 0).transform;
		f.rebornL = At("RebornL", null, 1010, 10, 0).transform;
		f.rebornR = At("RebornR", null, 1020, 10, 0).transform;
		Obj("Ground", null, typeof(BoxCollider)).transform.position = new Vector3(1000 + groundX, 0, 0);
		return t;
	}

	[Fact]
	public void IntroCameraChainThenPlayFloorTriggersSquidAndEndingToLevel07()
	{
		Load(true);
		Engine.Step();
		Assert.Equal(24, AI_ScoreSystem.notesum);
		// Every note starts hidden until culling begins.
		Assert.All(AI_Level06.child, n => Assert.False(n.activeSelf));
		var road = GameObject.Find("Road").transform.Cast<Transform>().ToList();
		Assert.Equal(224, road.Count);
		// row 8 in the centre lane turned -20 degrees about the world Y axis, row 14 raised by 4
		Assert.Equal(-34.2f, AI_Level06.child[0].transform.position.x, 1);
		Assert.Equal(new[] { 0f, 4f }, AI_Level06.child.Take(2).Select(n => n.transform.position.y));
		Assert.Equal("nSquidOPHead", squid.animation.current);

		// When the main camera turns on, the splash, loading and cut-scene objects are gone and
		// sound3 is on, yet the music starts only afterwards, within 3 s.
		Assert.True(RunUntil(() => mcam.activeSelf, 16));
		Assert.InRange(Time.time, 15.2f, 15.4f);
		Assert.True(sound3.activeSelf && splash == null && loading == null && cutScene == null);
		Assert.False(bgm.isPlaying);
		Assert.True(RunUntil(() => bgm.isPlaying, 3));
		Engine.Run(0.4f);
		// 0.4 s after the music, the animation camera's parent is destroyed.
		Assert.True(mother == null);
		// culling from 16 s shows the notes within 100 units of the main camera
		Assert.All(AI_Level06.child, n => Assert.Equal((n.transform.position - mcam.transform.position).sqrMagnitude < 10000, n.activeSelf));
		Assert.Contains(AI_Level06.child, n => n.activeSelf);
		Assert.Contains(AI_Level06.child, n => !n.activeSelf);
		// Road pieces show within a squared distance of 7500, about 86.6 units of the main camera.
		Assert.All(road, t => Assert.Equal((t.position - mcam.transform.position).sqrMagnitude < 7500, t.gameObject.activeSelf));
		// a taken note empties its slot, so the culling goes on past it
		int taken = System.Array.FindIndex(AI_Level06.child, n => n.activeSelf);
		// Putting the note on the girl lets her take it within the next 1.1 s.
		AI_Level06.child[taken].transform.position = girl.transform.position;
		Engine.Run(1.1f);
		Assert.Equal("space", AI_Level06.child[taken].name);

		// D moves one lane right of centre, to state 3.
		Engine.Press(KeyCode.D);
		Engine.Step();
		Assert.Equal(3, AI_Level06.state);
		// Ground under the point at x 1010 sends the girl to lane 1 and costs a life, 3 to 2, with
		// one hurt overlay under the GUI camera.
		FloorTrigger(10).transform.position = girl.transform.position;
		Engine.Step();
		Assert.Equal(2, AI_ScoreSystem.life);
		Assert.Equal(1, AI_Level06.state);
		Assert.Equal(1, gui.transform.childCount);

		Engine.Press(KeyCode.F3);
		Engine.Step();
		Assert.Equal("SquidDrivingHead", squid.animation.current);

		var fade = white.renderer.material;
		var anim = girl.animation;
		// An ending trigger on the girl sets AI_Level06.ending; within 5 s Level07 becomes the
		// second loaded scene, with the white plane opaque and AniJump played.
		Obj("End", null, typeof(BoxCollider), typeof(AI_Level06Ending)).transform.position = girl.transform.position;
		Engine.Step();
		Assert.True(AI_Level06.ending);
		Assert.True(RunUntil(() => Engine.loadedScenes.Count == 2, 5));
		Assert.Equal("Level07", Engine.loadedScenes[1]);
		Assert.Equal(1f, fade.color.a);
		Assert.Contains("AniJump", anim.played);
	}

	[Fact]
	public void LanesStayWithinThreeJumpIsBlockedInTheAirAndATapAttacks()
	{
		Play();
		// Three left moves from lane 2 stop at lane 1, x -9.
		foreach (var k in new[] { KeyCode.A, KeyCode.LeftArrow, KeyCode.A })
		{
			Engine.Press(k);
			Engine.Step();
		}
		Assert.Equal(1, AI_Level06.state);
		Engine.Run(1);
		Assert.Equal(-9f, girl.transform.localPosition.x, 1);
		Swipe(200, 10);
		Assert.DoesNotContain("Attack", girl.animation.played); // a swipe is no click
		// Two right moves from lane 1 end at lane 3.
		Engine.Press(KeyCode.D);
		Engine.Step();
		Engine.Press(KeyCode.RightArrow);
		Engine.Step();
		Assert.Equal(3, AI_Level06.state);

		// A second W in the air leaves jumpState at 1, and after those two steps y is between 1
		// and 1.5.
		Engine.Press(KeyCode.W);
		Engine.Step();
		Assert.Equal(1u, AI_Level06.jumpState);
		Engine.Press(KeyCode.W);
		Engine.Step();
		Assert.InRange(girl.transform.position.y, 1f, 1.5f);
		Assert.True(RunUntil(() => AI_Level06.jumpState == 0, 2));
		Assert.Equal(0f, girl.transform.position.y);
		// A 200 pixel upward swipe also jumps.
		Swipe(10, 200);
		Assert.Equal(1u, AI_Level06.jumpState);

		Assert.True(RunUntil(() => AI_Level06.jumpState == 0, 2));
		// A 2 by 2 pixel swipe counts as a click: the girl attacks and the sword shows; RightArrow
		// puts it away and S brings it back.
		Swipe(2, 2);
		Assert.Equal("Attack", girl.animation.current);
		Assert.True(sword.activeSelf);
		Engine.Press(KeyCode.RightArrow);
		Engine.Step();
		Assert.False(sword.activeSelf);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Assert.True(sword.activeSelf);

		// Loading again starts in lane 2.
		Play(); // a new run starts in the centre lane
		Assert.Equal(2, AI_Level06.state);
	}

	[Fact]
	public void ScoreReachLivesFromComboAndHurtFlashesUntilDefeat()
	{
		Play();
		// Combo 7 then 3 leaves maxcombo 7, and the score uses it: 2000 + 5000 + 7 * 200 + reach
		// 100.
		AI_ScoreSystem.notescore = 2000;
		AI_ScoreSystem.hitscore = 5000;
		AI_ScoreSystem.notecount = 100;
		AI_ScoreSystem.hitcount = 43;
		AI_ScoreSystem.combo = 7;
		Engine.Step();
		AI_ScoreSystem.combo = 3;
		Engine.Step();
		Assert.Equal(7, AI_ScoreSystem.maxcombo);
		Assert.Equal(100, AI_ScoreSystem.reach);
		Assert.Equal(2000 + 5000 + 7 * 200 + 100, AI_ScoreSystem.score);

		// a life at each 25 combo, once each, at most 5; a combo of 1 starts it over
		foreach (var (combo, life) in new[] { (25, 4), (25, 4), (50, 5), (75, 5) })
		{
			// From 3 lives the first 25 gives 4, the repeated 25 nothing, 50 gives 5, and 75 is
			// held at the cap.
			AI_ScoreSystem.combo = combo;
			Engine.Step();
			Assert.Equal(life, AI_ScoreSystem.life);
		}
		Assert.Equal(5, lifeMother.transform.childCount);
		// Setting lives from 5 to 3 leaves one hurt overlay; combo 1 resets the count so 25 heals
		// again, 3 to 4.
		AI_ScoreSystem.life = 3;
		AI_ScoreSystem.combo = 1;
		Engine.Step();
		AI_ScoreSystem.combo = 25;
		Engine.Step();
		Assert.Equal(4, AI_ScoreSystem.life);
		Assert.Equal(1, gui.transform.childCount);
		// No lives left: Result loads on the next step.
		AI_ScoreSystem.life = 0;
		Engine.Step();
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}

	[Theory]
	[InlineData("girl", 0, 2, 2)]
	[InlineData("crab", 20, 3, 3)]
	public void FloorTriggerPicksTheLaneWithGroundAndCostsTheGirlALife(string who, float groundX, int lane, int life)
	{
		FloorTrigger(groundX);
		var body = Obj(who, null, typeof(BoxCollider));
		// state is zeroed so the assertion shows the trigger set it.
		AI_Level06.state = 0;
		Engine.Step();
		Assert.Equal(lane, AI_Level06.state);
		Assert.Equal(life, AI_ScoreSystem.life);
		// Only the girl loses a life (3 to 2) and is moved to (0, 0, 40); a crab still sets the
		// lane but keeps lives at 3 and stays put.
		Assert.Equal(who == "girl", body.transform.position == new Vector3(0, 0, 40));
	}

	[Fact]
	public void EventTriggersSpawnForTheGirlAndTheSquidChangerRunsItsStates()
	{
		GameObject notes = null, head = null, floor = null, fish = null;
		// Three creator triggers at x 0, 10 and 20, each with a birth point 5 up and 30 ahead; all
		// share the Fish and Flow prefabs and the Notes parent.
		Engine.Build(() =>
		{
			notes = Obj("Notes");
			head = Obj("SquidHead");
			fish = Engine.Prefab(Obj("Fish", null, typeof(BoxCollider)));
			var flow = Engine.Prefab(Obj("Flow"));
			foreach (var (name, x) in new[] { ("BlofishTrigger", 0f), ("HitFloorTrigger", 10f), ("SquidTypeChanger", 20f) })
			{
				var c = At(name, null, x, 0, 0, typeof(BoxCollider)).AddComponent<AI_Level06Creater>();
				c.blofish = fish; c.waterFlow = flow; c.notes = notes.transform;
				c.bornPosition = At("Born", null, x, 5, 30).transform;
			}
			// The trash floor's height, 2.9, is where HitFloor later appears instead of the birth
			// point's 5.
			floor = At("Trash", null, 10, 2.9f, 30, typeof(BoxCollider), typeof(AI_Level06TrashFloor));
		});
		// A crab in the blowfish trigger spawns nothing.
		At("crab", null, 0, 0, 0, typeof(BoxCollider));
		Engine.Step();
		Assert.Equal(0, notes.transform.childCount);
		// The girl at x 0 spawns the blowfish at its birth point and a water flow, and the trigger
		// is destroyed.
		var girl = At("girl", null, 0, 0, 0, typeof(BoxCollider));
		Engine.Step();
		Assert.Equal(new Vector3(0, 5, 30), notes.transform.Find("blofish").position);
		Assert.NotNull(GameObject.Find("Flow(Clone)"));
		Assert.Null(GameObject.Find("BlofishTrigger"));

		// At x 10 the trash floor moves from z 30 to 24.5 within 0.6 s; with the girl standing on
		// it, it moves only 0.5 more in the next 0.6 s.
		girl.transform.position = new Vector3(10, 0, 0);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(10, 2.9f, 30), notes.transform.Find("HitFloor").position);
		Assert.Equal(24.5f, floor.transform.position.z, 3);
		girl.transform.position = floor.transform.position;
		Engine.Run(0.6f);
		Assert.Equal(24f, floor.transform.position.z, 3);

		// At x 20 the changer steps the squid through states 2, 3, 5 and back to 1 within 220
		// frames, leaving the head at (-65, -3.5, 68).
		girl.transform.position = new Vector3(20, 0, 0);
		var seen = new System.Collections.Generic.List<int>();
		for (int i = 0; i < 220; i++)
		{
			Engine.Step();
			// Records each new state once.
			if (seen.LastOrDefault() != AI_Level06Squid.squidState) seen.Add(AI_Level06Squid.squidState);
		}
		Assert.Equal(new[] { 2, 3, 5, 1 }, seen);
		Assert.Equal(new Vector3(-65, -3.5f, 68), head.transform.localPosition);
	}

	[Fact]
	public void FunctionKeysSetTheSquidStateAndItsClips()
	{
		var squid = Obj("Squid", null, typeof(Animation));
		var s = squid.AddComponent<AI_Level06Squid>();
		s.RHand = Obj("RHand", null, typeof(Animation));
		s.LHand = Obj("LHand", null, typeof(Animation));
		// Each key sets squidState to its F number (F1 gives 1, F5 gives 5) and plays head and
		// left-hand clips; F5 reuses the driving clips with Rev appended.
		var keys = new[] { (KeyCode.F2, "SquidRushing"), (KeyCode.F3, "SquidDriving"), (KeyCode.F5, "SquidDriving"), (KeyCode.F1, "Squid"), (KeyCode.F4, "nSquidOP") };
		foreach (var (key, clip) in keys)
		{
			Engine.Press(key);
			Engine.Step();
			string rev = key == KeyCode.F5 ? "Rev" : "";
			Assert.Equal(key - KeyCode.F1 + 1, AI_Level06Squid.squidState);
			Assert.Equal(clip + "Head" + rev, squid.animation.current);
			Assert.Equal(clip + "LHand" + rev, s.LHand.animation.current);
		}
		// After 1.1 s with no key the squid plays SquidHead and SquidLHand, one head clip more
		// than before.
		int played = squid.animation.played.Count;
		Engine.Run(1.1f);
		Assert.True(squid.animation.IsPlaying("SquidHead") && s.LHand.animation.IsPlaying("SquidLHand"));
		Assert.Equal(played + 1, squid.animation.played.Count);
	}
}
