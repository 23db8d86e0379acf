/*
 * Drives Level02 through a scene built by hand: Load registers a builder that wires the AI_Level02
 * and AI_noteCreater fields to plain objects and prefabs, then loads the scene and steps once so
 * the chart is already spawned under Notes. The "girl" and "life" colliders start far below at y
 * -1000, and the tests move them onto spawners and dropped junk to fire their triggers. Results
 * are read from the static AI_ScoreSystem and AI_Level02 fields. The can and television spawners
 * take their script from Load's arguments, so each test picks which trigger logic drives them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level02Tests : GameTest
{
	AI_Level02 lv;
	Camera gui, main;
	GameObject girl, life, weapon, space;
	/// <summary>
	/// Nodes of the path the ending camera sweeps; the first test checks the camera against
	/// iTween.PointOnPath over these same points.
	/// </summary>
	readonly Vector3[] sweep = { new Vector3(0, 60, -40), new Vector3(40, 30, 0), new Vector3(0, 10, 40) };

	/// <summary>
	/// Builds an object with the given components and turns it into a prefab through Engine.Prefab,
	/// so spawners and the note creator can clone it.
	/// </summary>
	static GameObject Held(string name, params Type[] t) => Engine.Prefab(Obj(name, null, t));

	/// <summary>A spawner prefab with the script given, its prefab fields set to what it drops and its notes to Notes.</summary>
	static GameObject Spawner(Type script, Transform notes, GameObject drop)
	{
		var go = Held("spawner", typeof(BoxCollider), script);
		// Every public field of the script is filled by its type: Transform fields get the Notes
		// parent and all others get the dropped prefab, so one helper serves the ink, squid, can
		// and television spawners whatever their field names.
		foreach (var f in script.GetFields()) f.SetValue(go.GetComponent(script), f.FieldType == typeof(Transform) ? notes : drop);
		return go;
	}

	/// <summary>
	/// hard is written to the isHard preference before the scene builds, and the first test shows
	/// hard (1) yields the 46-item chart while easy (0) yields 23.
	/// </summary>
	void Load(int hard, Type canScript, Type tvScript)
	{
		PlayerPrefs.SetInt("isHard", hard);
		Engine.RegisterScene("Level02", () =>
		{
			gui = Cam();
			// The GUI camera sits far below the play area; the ink buttons are placed 5 units in
			// front of it as its children, and hurt overlays are counted among its children.
			gui.transform.position = new Vector3(0, -500, 0);
			gui.gameObject.AddComponent<AI_GUI>();
			main = Cam("Main Camera", "MainCamera");
			lv = Script<AI_Level02>();
			lv.bgm = Obj("bgm", null, typeof(AudioSource)).audio;
			lv.cutSceneObj = Obj("cutScene");
			lv.loading = Obj("loading");
			lv.lifeobj = Obj("lifeobj");
			lv.character = Obj("character").transform;
			lv.player = Obj("player", lv.character, typeof(Animation));
			lv.player.tag = "Player";
			lv.girlPosition = Obj("girlPosition").transform;
			lv.weapon = weapon = Obj("weaponTrigger", null, typeof(BoxCollider));
			// Starts inactive; pressing S activates it, and the first test moves it onto crab 2
			// before a tap.
			weapon.SetActive(false);
			lv.inks = new[] { "ink01", "ink02", "ink03" }.Select(n => Button(n, gui.transform.position + Vector3.forward * 5, gui.transform)).ToArray();
			lv.hurtplane = Held("hurt");
			lv.GUICamera = gui.gameObject;
			lv.newlife = Held("heart");
			lv.lifeMother = Obj("lives");
			lv.camera = main.gameObject;
			lv.lookTarget = Obj("lookTarget");
			var path = Script<iTweenPath>("path");
			path.pathName = "path";
			path.nodes.AddRange(sweep);
			var nc = Script<AI_noteCreater>();
			nc.transform.position = new Vector3(0, -20, 20);
			nc.csv = Data("Level02.csv");
			nc.easycsv = Data("Level02Easy.csv");
			nc.L = Obj("L", nc.transform);
			nc.L.transform.localPosition = new Vector3(-6, 0, 0);
			nc.R = Obj("R", nc.transform);
			nc.R.transform.localPosition = new Vector3(6, 0, 0);
			var notes = nc.notes = Obj("Notes").transform;
			nc.noteCreate = nc.noteCreateLR = Held("note", typeof(BoxCollider));
			var crab = Held("crab", typeof(BoxCollider), typeof(AI_HitItem)).GetComponent<AI_HitItem>();
			// Kept in a field so the first test can check that a struck crab's slot in
			// AI_Level02.child becomes this very prefab.
			crab.space = space = Held("space");
			crab.hit = Held("hitEffect");
			nc.hermitCrab = crab.gameObject;
			nc.inkTrigger = Spawner(typeof(AI_inkTrigger), notes, Held("leg"));
			nc.squidCreater = Spawner(typeof(AI_squidCreater), notes, Held("squidBody"));
			// The can and television spawners both drop this one junk prefab; Drop tells them
			// apart by the spawned names can and television.
			var junk = Held("junk", typeof(BoxCollider), typeof(AI_TrashObject));
			nc.canCreater = Spawner(canScript, notes, junk);
			nc.televisionCreater = Spawner(tvScript, notes, junk);
			girl = Obj("girl", null, typeof(BoxCollider));
			life = Obj("life", null, typeof(BoxCollider));
			// Parked far below so neither collider touches anything until Meet or Drop moves it.
			girl.transform.position = life.transform.position = new Vector3(0, -1000, 0);
		});
		Engine.LoadScene("Level02");
		Engine.Step();
	}

	/// <summary>
	/// Moving the girl onto the spawner and stepping once lets that step's physics fire its
	/// trigger.
	/// </summary>
	void Meet(string spawner)
	{
		girl.transform.position = GameObject.Find(spawner).transform.position;
		Engine.Step();
	}

	/// <summary>The girl sets off a spawner; what it drops must fall, and it lands on the "life" collider.</summary>
	void Drop(string spawner, string junk)
	{
		Meet(spawner);
		var j = GameObject.Find(junk).transform;
		// The height is taken one step earlier, so the assertion shows the junk is falling and not
		// merely spawned.
		float y = j.position.y;
		Engine.Step();
		Assert.True(j.position.y < y);
		// Placing the life collider on the junk makes it hit on the next step; in these tests each
		// hit costs one life and adds one hurt overlay.
		life.transform.position = j.position;
		Engine.Step();
	}

	/// <summary>
	/// Counts hurt overlays under the GUI camera by clone name, so the prefab's name hurt matters.
	/// </summary>
	int Hurts => gui.transform.Cast<Transform>().Count(t => t.name == "hurt(Clone)");

	[Fact]
	public void ChartSpawnsTheRunInkIsTappedAwayJunkCostsLivesAndTheEndingSweepsToResult()
	{
		// Here the television spawner runs AI_inkTrigger.
		Load(1, typeof(AI_canCreater), typeof(AI_inkTrigger));
		// hard chart: 37 notes and 9 crabs named 0..45, and 2 each of can, television, squid, ink
		Assert.Equal(54, GameObject.Find("Notes").transform.childCount);
		Engine.Run(1.6f);
		Assert.True(lv.bgm.isPlaying);
		// 37 notes plus 9 crabs make 46; the spawner objects are not counted.
		Assert.Equal(46, AI_ScoreSystem.notesum);
		Assert.Equal("45", AI_Level02.child[45].name);
		Assert.False(AI_Level02.child[45].activeSelf); // far above the player: hidden
		Meet("Notes/ink");
		Assert.NotNull(main.transform.Find("inkLeg"));
		Engine.Run(0.8f);
		Assert.True(AI_Level02.inkState1 && AI_Level02.inkState2 && AI_Level02.inkState3);
		Engine.Run(1.5f);
		Assert.True(Vector3.Distance(new Vector3(0.05f, 0.56f, 5), lv.inks[0].transform.localPosition) < 0.05f);
		// a tap on the first splash clears it, and the tap is an attack that strikes crab 2
		weapon.transform.position = AI_Level02.child[2].transform.position;
		Click(gui, lv.inks[0]);
		Engine.Step();
		Assert.False(AI_Level02.inkState1);
		Assert.True(AI_Level02.inkState2);
		// The tap strikes crab 2 through the weapon for 1000 points, while only the first splash
		// is cleared.
		Assert.Equal(1000, AI_ScoreSystem.hitscore);
		Assert.Same(space, AI_Level02.child[2]);
		Drop("Notes/canCreater", "Notes/can");
		// Lives start at 3, so the can leaves 2.
		Assert.Equal(2, AI_ScoreSystem.life);
		// the ink trigger's television is named "television" (was "tele", a mended slip), so it falls
		Drop("Notes/televisionCreater", "Notes/television");
		Assert.Equal(1, AI_ScoreSystem.life);
		// Two hits, two overlays.
		Assert.Equal(2, Hurts);
		Meet("Notes/squidCreater");
		Assert.Equal(0f, GameObject.Find("Notes/squid").transform.position.x);
		// any entry into the end trigger sets the ending (a mended slip): the camera sweeps the path
		Obj("end", null, typeof(BoxCollider), typeof(AI_Level02Ending)).transform.position = girl.transform.position;
		Engine.Step();
		Assert.True(AI_Level02.ending);
		Engine.Run(1f);
		Assert.True(lv.proccess > 0.3f);
		// The camera stands on the sweep path 0.4/30 of its length behind proccess.
		Assert.True(Vector3.Distance(iTween.PointOnPath(sweep, lv.proccess - 0.4f / 30), main.transform.position) < 0.01f);
		Engine.Run(0.6f);
		Assert.Equal("Result", Engine.loadedScenes.Last());
		// The final score is saved under Level02Score.
		Assert.Equal(AI_ScoreSystem.score, PlayerPrefs.GetInt("Level02Score"));
	}

	[Fact]
	public void ScoreFollowsItsFormulaCombosOf25HealUpToFiveAndNoLifeLeftLoadsResult()
	{
		// Easy mode; the can spawner runs AI_inkTrigger and the television spawner AI_teleCreater.
		Load(0, typeof(AI_inkTrigger), typeof(AI_teleCreater));
		Engine.Run(1.6f);
		Assert.Equal(23, AI_ScoreSystem.notesum); // the easy chart
		// Score fields are set by hand and two frames run so the score system recomputes:
		// notescore + hitscore + combo * 200 + reach.
		AI_ScoreSystem.notescore = 2000;
		AI_ScoreSystem.hitscore = 1000;
		AI_ScoreSystem.notecount = 19;
		AI_ScoreSystem.hitcount = 2;
		AI_ScoreSystem.combo = 7;
		Engine.Run(2 / 30f);
		// 21 counted over easy's 2.04 gives 10 (hard's 2.17 would give 9)
		Assert.Equal(2000 + 1000 + 7 * 200 + 10, AI_ScoreSystem.score);
		Assert.Equal(10, AI_ScoreSystem.reach);
		// From 3 lives, combo 25 adds the fourth, 50 the fifth, and 75 adds nothing because five
		// is the cap.
		foreach (int combo in new[] { 25, 50, 75 })
		{
			AI_ScoreSystem.combo = combo;
			Engine.Run(2 / 30f);
		}
		Assert.Equal(5, AI_ScoreSystem.life);
		// Each heal adds a heart under lifeMother, named life1 to life5 in order.
		Assert.Equal(new[] { "life1", "life2", "life3", "life4", "life5" }, lv.lifeMother.transform.Cast<Transform>().Select(t => t.name));
		Drop("Notes/canCreater", "Notes/can");
		Drop("Notes/televisionCreater", "Notes/television");
		// Each drop costs one life, 5 to 3.
		Assert.Equal(3, AI_ScoreSystem.life);
		AI_ScoreSystem.combo = 1; // a broken combo heals again at 25
		Engine.Step();
		AI_ScoreSystem.combo = 25;
		Engine.Step();
		Assert.Equal(4, AI_ScoreSystem.life);
		Assert.Equal(2, Hurts); // healing spawns no hurt overlay
		// Zeroing lives ends the run; the next step loads Result.
		AI_ScoreSystem.life = 0;
		Engine.Step();
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}

	/// <summary>
	/// Presses at (640, 100) and releases dx, dy away over two steps; the test shows a zero drag
	/// counts as a click and 130 pixels as a lane move.
	/// </summary>
	static void Swipe(float dx, float dy)
	{
		var from = new Vector3(640, 100, 0);
		Engine.MouseDown(0, from);
		Engine.Step();
		Engine.MouseUp(0, from + new Vector3(dx, dy, 0));
		Engine.Step();
	}

	[Fact]
	public void LanesStayWithinThreeSwipesNeedTheirLengthAndJumpsStartOnlyFromTheFloor()
	{
		Load(1, typeof(AI_canCreater), typeof(AI_teleCreater));
		Engine.Run(1.6f);
		var p = lv.player.transform;
		// Runs the given seconds and returns the player's local x, its lane offset.
		Func<float, float> lane = after => { Engine.Run(after); return p.localPosition.x; };
		// A and LeftArrow both move one lane left; lanes are 6 apart at -4.4, 1.6 and 7.6, so the
		// second left from 1.6 is blocked at -4.4.
		Engine.Press(KeyCode.A);
		Engine.Step();
		Engine.Press(KeyCode.LeftArrow);
		Assert.Equal(-4.4f, lane(1), 2);
		// A 110 pixel drag neither changes lane nor counts as a click.
		Swipe(110, 0);
		Assert.DoesNotContain("Attack", lv.player.animation.played); // a drag is no click
		Assert.Equal(-4.4f, lane(1), 2);
		Swipe(0, 0);
		Assert.Contains("Attack", lv.player.animation.played); // a click after a short drag is one
		Swipe(130, 20);
		Assert.Equal(1.6f, lane(1), 2);
		// Two right moves from 1.6 stop at the right lane, 7.6.
		Engine.Press(KeyCode.D);
		Engine.Step();
		Engine.Press(KeyCode.RightArrow);
		Assert.Equal(7.6f, lane(1), 2);
		// Highest player y over the next 30 steps.
		Func<float> peak = () => Enumerable.Range(0, 30).Select(_ => { Engine.Step(); return p.position.y; }).Max();
		// A 60 pixel upward swipe is too short to jump.
		Swipe(0, 60);
		Assert.Equal(0f, peak());
		Engine.Press(KeyCode.W);
		float h = peak();
		Assert.True(h > 3);
		Assert.Equal(0f, p.position.y);
		// 80 pixels up does jump, so W pressed during that jump must not lift the peak above h.
		Swipe(0, 80);
		Engine.Press(KeyCode.W); // in the air: no second jump
		Assert.Equal(h, peak(), 3);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Assert.True(weapon.activeSelf);
	}
}
