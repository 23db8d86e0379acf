/*
 * Tests for Level07 build each scene by hand with the GameTest helpers, drive it with Engine steps
 * and timed runs, and read the results from the static fields of AI_Level07 and AI_ScoreSystem and
 * from the scene objects. Load registers and loads the Level07 scene and keeps the built objects
 * in the test's fields, which the first three facts share. Marker builds the trigger prefabs given
 * to the note creator, and Meet later finds a placed trigger by its name prefix and moves an
 * object onto it. The last three facts build small scenes of their own without Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Level07Tests : GameTest
{
	/// <summary>
	/// Load's scene callback fills these in, so facts that don't call Load leave them unset.
	/// </summary>
	GameObject girl, main, squid, cross, notes, space;
	GameObject[] legs, inks;
	Camera gui;

	/// <summary>
	/// Obj plus a local position: with a parent, p is relative to that parent, and with a null
	/// parent it is the world position.
	/// </summary>
	static GameObject At(string name, Transform parent, Vector3 p, params System.Type[] types)
	{
		var go = Obj(name, parent, types);
		go.transform.localPosition = p;
		return go;
	}

	/// <summary>
	/// The item is what the trigger creates, and it is null for markers that only change state.
	/// notes must already hold the Notes object, which is why Load builds Notes before any call to
	/// Marker.
	/// </summary>
	GameObject Marker(GameObject item)
	{
		var m = Obj("Marker", null, typeof(BoxCollider));
		var t = m.AddComponent<AI_Level07Trigger>();
		t.CreateItem = item;
		t.notes = notes;
		return Engine.Prefab(m);
	}

	/// <summary>
	/// Level07: the emitters, 60 above the creator's X axis, turn with it; their rays fall on the legs (layer 11) about
	/// the axis, but the right leg lies only under the top of its emitter's turn, so most right rows miss it.
	/// </summary>
	void Load()
	{
		Engine.RegisterScene("Level07", () =>
		{
			// The main camera starts at y 119, the same spot as space, and the first fact measures
			// the 100-unit show distance from this camera.
			main = At("Main Camera", null, new Vector3(0, 119, 0), typeof(Camera));
			main.tag = "MainCamera";
			notes = Obj("Notes");
			// The girl is parked 300 below the origin, so she touches nothing until a test moves
			// her.
			girl = At("girl", null, new Vector3(0, -300, 0), typeof(BoxCollider));
			squid = Obj("Squid");
			cross = Obj("Cross");
			cross.SetActive(false);
			var nc = Script<AI_Level07NoteCreater>("Emitter");
			nc.csv = Data("Level07.csv");
			legs = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// The legs stand at x -10, 0 and 10. The right one is raised to y 40 with a 4 by
				// 20 by 40 box, while the others keep a 4 by 2 by 2 box at y 0.
				legs[i] = At("Leg", null, new Vector3(10 * i - 10, i == 2 ? 40 : 0, 0), typeof(BoxCollider));
				legs[i].layer = 11;
				legs[i].GetComponent<BoxCollider>().size = i == 2 ? new Vector3(4, 20, 40) : new Vector3(4, 2, 2);
			}
			nc.legL = legs[0]; nc.legC = legs[1]; nc.legR = legs[2];
			nc.L = At("L", nc.transform, new Vector3(-10, 60, 0));
			nc.C = At("C", nc.transform, new Vector3(0, 60, 0));
			nc.R = At("R", nc.transform, new Vector3(10, 60, 0));
			space = At("space", null, new Vector3(0, 119, 0));
			space.SetActive(false);
			var note = Obj("Note", null, typeof(BoxCollider));
			note.AddComponent<AI_noteForLevel07>().space = space;
			// One prefab serves for both centre and side notes, so each built note carries an
			// AI_noteForLevel07 that points at space.
			nc.noteCreate = nc.noteCreateLR = Engine.Prefab(note);
			// The markers of a group share one prefab, so Meet tells them apart by the name prefix
			// of each placed copy rather than by prefab.
			nc.Attack1Trigger = nc.Attack2Trigger = nc.Attack3Trigger = Marker(Engine.Prefab(Obj("AttackItem")));
			nc.Turn2D = nc.Turn3D = nc.stucked1 = nc.stucked2 = nc.stucked3 = Marker(null);
			nc.HideBoth = nc.HideL = nc.HideR = Marker(squid);
			nc.Ink = Marker(Engine.Prefab(Obj("InkItem")));
			nc.Hands = Marker(Engine.Prefab(Obj("HandItem")));
			nc.Cross = Marker(cross);
			nc.Loading = Marker(Sprite("Black"));
			gui = Cam();
			gui.transform.position = new Vector3(0, -500, 0);
			gui.gameObject.AddComponent<AI_GUI>();
			// These are the rest positions of ink01 to ink03 in the GUI camera's space at depth 5,
			// and the first fact expects the splashes back here after they are tapped.
			inks = new[] { new Vector3(1.1f, 1.7f, 5), new Vector3(2.2f, -1.6f, 5), new Vector3(-2.7f, 0.17f, 5) }
				.Select((p, i) => At("ink0" + (i + 1), gui.transform, p, typeof(BoxCollider))).ToArray();
			Script<AI_Level07>().inks = inks;
		});
		Engine.LoadScene("Level07");
	}

	/// <summary>
	/// First skips destroyed triggers and throws if none matches, so kind must name a marker the
	/// chart placed. The trigger is turned on before who is put on it, and one step lets the
	/// contact take effect.
	/// </summary>
	void Meet(GameObject who, string kind)
	{
		var m = AI_Level07.Trigger.First(t => t != null && t.name.StartsWith(kind + ","));
		m.SetActive(true);
		who.transform.position = m.transform.position;
		Engine.Step();
	}

	/// <summary>
	/// xy holds x,y pairs for ink01 to ink03, and each local position must lie within 0.02 of its
	/// pair at depth 5.
	/// </summary>
	void AssertInks(params float[] xy)
	{
		for (int i = 0; i < 3; i++) Assert.True((inks[i].transform.localPosition - new Vector3(xy[2 * i], xy[2 * i + 1], 5)).magnitude < 0.02f);
	}

	[Fact]
	public void ChartNotesShowNearTheCameraAndInkComesWithTheMarkerAndGoesByTaps()
	{
		AI_ScoreSystem.lastnote = 99;
		Load();
		var child = AI_Level07.child;
		// There is one slot per chart row, 38 in all, and a slot is null where no note was built,
		// as at index 2.
		Assert.Equal(38, child.Length);
		Assert.Equal("100,5", child[0].name);
		Assert.Same(legs[0].transform, child[0].transform.parent);
		Assert.Equal("101,6", child[1].name);
		Assert.Same(legs[1].transform, child[1].transform.parent);
		Assert.Null(child[2]);
		Assert.NotNull(child[3]);
		// row 5 is turned 40 degrees about X
		Vector3 p = child[0].transform.position;
		// Atan2 of z over y gives the angle from the +y axis about X, and once converted to
		// degrees it must fall between 39 and 41.
		Assert.InRange(System.Math.Atan2(p.z, p.y) * 180 / System.Math.PI, 39, 41);
		Engine.Run(1.1f);
		var built = child.Where(n => n != null).ToList();
		// After 1.1 seconds a built note is active exactly when it lies within 100 of the main
		// camera, and the two checks that follow make sure both cases occur.
		Assert.All(built, n => Assert.Equal(Vector3.Distance(n.transform.position, main.transform.position) < 100, n.activeSelf));
		Assert.Contains(built, n => n.activeSelf);
		Assert.Contains(built, n => !n.activeSelf);
		// a note the girl takes leaves the "space" placeholder in its slot, which the culling leaves alone
		var taken = built.First(n => n.activeSelf);
		// the run goes on from Level06's: the level keeps its score, reach and max combo
		AI_ScoreSystem.notescore = 1000; AI_ScoreSystem.notecount = 13; AI_ScoreSystem.combo = 8; AI_ScoreSystem.maxcombo = 6;
		girl.transform.position = taken.transform.position;
		Engine.Step();
		Assert.Contains(space, child);
		// The check uses == rather than Assert.Null because a destroyed Unity object only equals
		// null through the equality operator of UnityEngine.Object. The same holds for the later
		// == null checks.
		Assert.True(taken == null);
		Engine.Run(1);
		Assert.False(space.activeSelf);
		// maxcombo must end at 8, above the 6 that was set before the take.
		Assert.Equal((1200 + 8 * 200 + 9, 9, 8), (AI_ScoreSystem.score, AI_ScoreSystem.reach, AI_ScoreSystem.maxcombo));

		// Single fails unless exactly one Ink trigger was placed. The trigger starts hidden and
		// shows only after the main camera is brought near it.
		var ink = AI_Level07.Trigger.Single(t => t.name.StartsWith("Ink,"));
		Assert.False(ink.activeSelf);
		main.transform.position = ink.transform.position * 1.1f;
		Engine.Run(1);
		Assert.True(ink.activeSelf);
		girl.transform.position = ink.transform.position;
		Engine.Step();
		// Meeting the ink trigger sets all three ink states at once, destroys the trigger and adds
		// InkAttack under Notes.
		Assert.True(AI_Level07.inkState1 && AI_Level07.inkState2 && AI_Level07.inkState3);
		Assert.True(ink == null);
		Assert.NotNull(notes.transform.Find("InkAttack"));
		Engine.Run(1.5f);
		// 1.5 seconds later the splashes have moved from their rest positions to these spots.
		AssertInks(0.05f, 0.56f, 0.8f, -0.56f, -0.95f, -0.56f);

		// Tapping each splash through the GUI camera clears every ink state within that same step,
		// and 1.5 seconds later the splashes are back at rest.
		foreach (var splash in inks) Click(gui, splash);
		Assert.False(AI_Level07.inkState1 || AI_Level07.inkState2 || AI_Level07.inkState3);
		Engine.Run(1.5f);
		AssertInks(1.1f, 1.7f, 2.2f, -1.6f, -2.7f, 0.17f);
	}

	/// <summary>
	/// Row i is cast 8i degrees about X, so the runner meets the rows by their spot, i mod 45: here the girl, with a girl in
	/// the left lane, and the camera go once round, as the turning legs bring the chart to her.
	/// </summary>
	[Fact]
	public void TheShippedChartComesOneNoteAndOneMarkerAtATimeAndEndsLast()
	{
		Load();
		At("girl", girl.transform, new Vector3(-10, 0, 0), typeof(BoxCollider));
		// Stucked triggers are left out of the count, so only the other markers must fire.
		var markers = AI_Level07.Trigger.Where(t => !t.name.StartsWith("stucked")).ToList();
		int fired = 0, score = 0;
		// a is the turn about X in degrees and grows by 0.5 each step. Reaching 360 without the
		// ending fails the test.
		for (float a = 0; !AI_Level07.ending; a += 0.5f)
		{
			Assert.True(a < 360);
			// The camera and the girl ride the same circle of radius 119 about the X axis,
			// starting at (0, 119, 0), where Load put the camera.
			main.transform.position = girl.transform.position = Quaternion.Euler(a, 0, 0) * new Vector3(0, 119, 0);
			Engine.Step();
			// Fired markers are the destroyed ones, plus one once ending is set, and at most one
			// may fire per step.
			int now = markers.Count(m => m == null) + (AI_Level07.ending ? 1 : 0);
			Assert.InRange(now - fired, 0, 1);
			fired = now;
			// notescore may rise by at most 200 per step, which is one note's worth, and it must
			// never fall.
			Assert.InRange(AI_ScoreSystem.notescore - score, 0, 200);
			score = AI_ScoreSystem.notescore;
		}
		Assert.Equal(markers.Count, fired);
		// all 22 notes of the left and centre lanes came before the ending
		Assert.Equal(22 * 200, AI_ScoreSystem.notescore);
	}

	[Fact]
	public void MarkersFireWhenTheGirlMeetsThem()
	{
		Load();
		main.transform.position = new Vector3(0, 5000, 0);
		// A crab on the Turn2D trigger leaves state2D false, and the same trigger is then reused
		// by the girl's Meet.
		Meet(At("crab", null, Vector3.zero, typeof(BoxCollider)), "Turn2D");
		Assert.False(AI_Level07.state2D);
		Meet(girl, "Turn2D");
		Assert.True(AI_Level07.state2D && AI_Level07.cameraMoving);
		// moving is set by hand so that the check below shows Turn3D clearing it along with
		// state2D and cameraMoving.
		AI_Level07.moving = true;
		Meet(girl, "Turn3D");
		Assert.False(AI_Level07.state2D || AI_Level07.moving || AI_Level07.cameraMoving);

		foreach (var a in new[] { "Attack1Trigger", "Attack2Trigger", "Attack3Trigger" }) Meet(girl, a);
		// Each attack trigger leaves an Attack1 under Notes, and in child order these sit at x 14,
		// 0 and -14.
		Assert.Equal(new[] { 14f, 0f, -14f }, notes.transform.Cast<Transform>().Where(t => t.name == "Attack1").Select(t => t.position.x));
		foreach (var h in new[] { "HideR", "HideL", "HideBoth" })
		{
			// The squid is reset before each hide, so every case must bring it from y 0 to -70
			// within 2.1 seconds.
			squid.transform.localPosition = Vector3.zero;
			Meet(girl, h);
			Engine.Run(2.1f);
			Assert.Equal(-70f, squid.transform.localPosition.y, 2);
		}
		Meet(girl, "Hands");
		// Instantiated copies carry the (Clone) suffix, which is how the hand item is found, and
		// its world position must match exactly.
		Assert.Equal(new Vector3(-3.8f, 98.5f, 4), GameObject.Find("HandItem(Clone)").transform.position);
		Meet(girl, "Cross");
		Assert.True(cross.activeSelf);

		Meet(girl, "ending");
		Assert.True(AI_Level07.ending);
		// The ED scene must load between 2.9 and 3.1 seconds after the ending trigger.
		Engine.Run(2.9f);
		Assert.DoesNotContain("ED", Engine.loadedScenes);
		Engine.Run(0.2f);
		Assert.Equal("ED", Engine.loadedScenes.Last());
	}

	/// <summary>
	/// Each row gives the sides tapped, the hitter's expected x and whether it shows. No tap hits
	/// at 0, a right tap alone at 14 and a left tap alone at -14, while tapping both sides cancels
	/// the hit.
	/// </summary>
	[Theory]
	[InlineData(false, false, 0f, true)]
	[InlineData(true, false, 14f, true)]
	[InlineData(false, true, -14f, true)]
	[InlineData(true, true, 0f, false)]
	public void CrossAttackPlacesTheHitterByTheSidesTapped(bool right, bool left, float x, bool hits)
	{
		var cam = Cam();
		var r = Button("CrossAttackR", new Vector3(3, 0, 5));
		var l = Button("CrossAttackL", new Vector3(-3, 0, 5));
		// The hitter starts at x 5 under a Squid object, so an x of 5 later means it was never
		// placed.
		var hitter = At("Hitter", Obj("Squid").transform, new Vector3(5, 5, 5));
		hitter.SetActive(false);
		var cross = Obj("Cross");
		cross.SetActive(false);
		var ca = cross.AddComponent<AI_CrossAttack>();
		ca.GuiCamera = cam.gameObject;
		ca.crossR = Obj("CrossR", cross.transform, typeof(Animation));
		ca.crossL = Obj("CrossL", cross.transform, typeof(Animation));
		ca.TargetcrossR = Obj("TargetR");
		ca.TargetcrossL = Obj("TargetL");
		ca.Hitter = hitter;
		ca.sound = cross.AddComponent<AudioSource>();
		cross.SetActive(true);
		if (right) Click(cam, r);
		if (left) Click(cam, l);
		// A right tap hides TargetcrossR at once, and a left tap plays CrossAttaceLCancel on
		// crossL.
		Assert.Equal(right, !ca.TargetcrossR.activeSelf);
		Assert.Equal(left, ca.crossL.animation.current == "CrossAttaceLCancel");
		// This runs until Time.time reaches 5, whatever time the taps used.
		Engine.Run(5f - Time.time);
		Assert.Equal(hits, hitter.activeSelf);
		Assert.Equal(hits ? x : 5f, hitter.transform.localPosition.x);
		Assert.False(ca.TargetcrossL.activeSelf || ca.TargetcrossR.activeSelf);
		// After 4.2 more seconds the cross has turned itself off, both targets are back and the
		// hitter's x is reset to 0.
		Engine.Run(4.2f);
		Assert.False(cross.activeSelf);
		Assert.True(ca.TargetcrossL.activeSelf && ca.TargetcrossR.activeSelf);
		Assert.Equal(0f, hitter.transform.localPosition.x);
	}

	[Fact]
	public void ThreeMatchedTapsClearTheSquidDisturbance()
	{
		var cam = Cam();
		GameObject group = null;
		var s = new GameObject[3];
		Engine.Build(() =>
		{
			group = Obj("SquidDisturbAll");
			var d = group.AddComponent<AI_SquidDisturbAttack>();
			for (int i = 0; i < 3; i++) s[i] = Button("SquidDisturb" + (i + 1), new Vector3(3 * i - 3, 0, 5), group.transform);
			d.SquidDisturb1 = s[0]; d.SquidDisturb2 = s[1]; d.SquidDisturb3 = s[2];
		});
		Click(cam, s[0]);
		// Pressing on the second button and releasing on the third is a tap on neither. Afterwards
		// only the first button has dropped, and the third stays at y 0.
		Engine.MouseDown(0, cam.WorldToScreenPoint(s[1].transform.position));
		Engine.Step();
		Engine.MouseUp(0, cam.WorldToScreenPoint(s[2].transform.position));
		Engine.Step();
		Engine.Run(0.5f);
		Assert.True(s[0].transform.localPosition.y < -1);
		Assert.Equal(0f, s[2].transform.localPosition.y);
		// Tapping the remaining two buttons completes the set, and the group is destroyed between
		// 0.9 and 1.1 seconds later.
		Click(cam, s[1]);
		Click(cam, s[2]);
		Engine.Run(0.9f);
		Assert.True(group != null);
		Engine.Run(0.2f);
		Assert.True(group == null);
	}

	[Fact]
	public void LegsBelowTheGroundHideAndFlyingLegsGoAfterTenSeconds()
	{
		GameObject up = null, down = null, held = null, flying = null;
		Engine.Build(() =>
		{
			up = At("LegUp", null, new Vector3(0, 1, 0));
			down = At("LegDown", null, new Vector3(0, -1, 0));
			// under a body at y 3, a leg 2 below it stands at world height 1
			held = At("LegHeld", At("Body", null, new Vector3(0, 3, 0)).transform, new Vector3(0, -2, 0));
			up.tag = down.tag = held.tag = "SquidLeg";
			Script<AI_Level07SquidLegs>();
			flying = Obj("FlyingLeg", null, typeof(AI_Level07SquidDestory));
		});
		// After ten steps the leg at y -1 is hidden, while LegHeld stays shown at local y -2 but
		// world y 1, so the world height is what decides.
		for (int i = 0; i < 10; i++) Engine.Step();
		Assert.True(up.activeSelf && held.activeSelf);
		Assert.False(down.activeSelf);
		// Raising the hidden leg above the ground shows it again within ten steps.
		down.transform.position = new Vector3(0, 1, 0);
		for (int i = 0; i < 10; i++) Engine.Step();
		Assert.True(down.activeSelf);
		// RunUntil gives up at 11 seconds, and the flying leg must be gone between 10 and 10.1
		// seconds of game time.
		Assert.True(RunUntil(() => flying == null, 11));
		Assert.InRange(Time.time, 10f, 10.1f);
	}
}
