/*
 * Exercises item scripts placed on unit box colliders at z 50 on a Level01 stage. Meet moves one
 * object onto another for a frame and back again. The tests then check AI_ScoreSystem scores and
 * counts, the slots in AI_Level01.child, two vibration counters, and whether objects are removed
 * or switched off. The constructor resets the slot list and both counters so each test starts from
 * zero.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
	/// <summary>
	/// space is the marker a cleared slot is set to, and hit is the hitEffect prefab. gui is
	/// expected to receive one child when a crab is struck.
	/// </summary>
	readonly GameObject space, hit, gui;

	/// <summary>A Level01 stage for the items: main camera, player, GUI camera, the empty-slot marker and the slot list.</summary>
	public ItemTests()
	{
		Engine.RegisterScene("Level01", () => { });
		Engine.LoadScene("Level01");
		Cam("Main Camera", "MainCamera");
		Obj("player").tag = "Player";
		gui = Obj("GUIcamera");
		space = Obj("space");
		hit = Engine.Prefab(Sprite("hitEffect"));
		AI_Level01.child = new GameObject[10];
		VibrationManager.count = 0;
		StaticInterop.count = 0;
	}

	/// <summary>A unit box collider at x (z 50) with the given scripts; numbered items fill their slot.</summary>
	GameObject Box(string name, float x, string tag = "Untagged", params System.Type[] scripts)
	{
		var go = Obj(name, null, typeof(BoxCollider));
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, 50);
		foreach (var t in scripts) go.AddComponent(t);
		// The is-pattern skips a script that was not added, and otherwise wires in the shared
		// marker and prefab.
		if (go.GetComponent<AI_noteForLevel07>() is AI_noteForLevel07 n) n.space = space;
		if (go.GetComponent<AI_HitItem>() is AI_HitItem h) { h.space = space; h.hit = hit; }
		// Names such as "3" fill slot 3. Names like girl do not parse and fill no slot.
		if (int.TryParse(name, out int slot)) AI_Level01.child[slot] = go;
		return go;
	}

	/// <summary>Moves the mover onto the target for one frame, then back for one.</summary>
	static void Meet(GameObject mover, GameObject target)
	{
		Vector3 p = mover.transform.position;
		mover.transform.position = target.transform.position;
		Engine.Step();
		// The step may have destroyed the mover. Unity's bool test is false for a destroyed
		// object, so the move back is skipped.
		if (mover) mover.transform.position = p;
		Engine.Step();
	}

	[Fact]
	public void NotesTouchedByTheGirlScoreAndChainTheComboAndStruckItemsFlyOff()
	{
		var girl = Box("girl", 100);
		var note = Box("3", 10, "note", typeof(AI_noteForLevel07), typeof(AI_noteAlphaAndComboForLevel07));
		var other = Box("7", 20, "note", typeof(AI_noteForLevel07), typeof(AI_noteAlphaAndComboForLevel07));
		var crab = Box("8", 30, "crab", typeof(AI_noteAlphaAndComboForLevel07), typeof(AI_HitItem));
		var fighter = Box("crabfighter", 200);
		AI_ScoreSystem.lastnote = 2; AI_ScoreSystem.combo = 4; AI_ScoreSystem.Vibrate = true;
		Application.platform = RuntimePlatform.Android;
		Engine.Step();
		Meet(girl, note);
		// lastnote was 2 and this note is 3, so the note is in order. Combo goes from 4 to 5,
		// notescore rises by 200 and lastnote becomes 3.
		Assert.Equal((200, 1, 5, 3), (AI_ScoreSystem.notescore, AI_ScoreSystem.notecount, AI_ScoreSystem.combo, AI_ScoreSystem.lastnote));
		Assert.Same(space, AI_Level01.child[3]);
		// The note is destroyed and its slot points at space.
		Assert.False(note);
		Assert.True(AI_SoundEffect.soundPlay);
		// On Android with Vibrate on, both counters rise once.
		Assert.Equal((1, 1), (VibrationManager.count, StaticInterop.count));
		// Out of order the combo restarts; off Android only the native call vibrates.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Meet(girl, other);
		// Note 7 after note 3 is out of order, so the combo restarts at 1 while notescore still
		// rises by 200, to 400.
		Assert.Equal((400, 1, 7), (AI_ScoreSystem.notescore, AI_ScoreSystem.combo, AI_ScoreSystem.lastnote));
		Assert.Equal((1, 2), (VibrationManager.count, StaticInterop.count));
		// A crab struck in turn chains the combo, scores 1000, flies off and is gone after 1 s; vibration off.
		AI_ScoreSystem.Vibrate = false;
		Meet(fighter, crab);
		// Slot 8 after lastnote 7 is in turn, so combo goes from 1 to 2.
		Assert.Equal((1000, 1, 2), (AI_ScoreSystem.hitscore, AI_ScoreSystem.hitcount, AI_ScoreSystem.combo));
		Assert.Same(space, AI_Level01.child[8]);
		Assert.Equal(1, gui.transform.childCount);
		Assert.Equal((1, 2), (VibrationManager.count, StaticInterop.count));
		Engine.Run(0.5f);
		// Within 0.5 s the crab is more than 10 units from where it stood.
		Assert.True(Vector3.Distance(crab.transform.position, new Vector3(30, 0, 50)) > 10);
		Engine.Run(0.6f);
		Assert.False(crab);
	}

	[Fact]
	public void ItemsHittersJunkAndBadMeatThatReachLifeCostOneLife()
	{
		var life = Box("life", 0);
		var item = Box("1", 10, "crab", typeof(AI_HitItem));
		var struck = Box("2", 20, "crab", typeof(AI_HitItem));
		var hitter = Box("Hitter", 30, "Untagged", typeof(AI_HurtItem));
		var spike = Box("spike", 40, "Untagged", typeof(AI_HurtItem));
		var junk = Box("trash", 50, "Untagged", typeof(AI_TrashObject));
		var meat = Box("badMeat", 60, "Untagged", typeof(AI_BadMeat));
		// Loss meets the object with life and returns how many lives that cost.
		int Loss(GameObject go)
		{
			int before = AI_ScoreSystem.life;
			Meet(go, life);
			return before - AI_ScoreSystem.life;
		}
		Assert.Equal(1, Loss(hitter));
		// The hitter switches itself off after costing a life.
		Assert.False(hitter.activeSelf);
		// The crab hit by the fighter first costs nothing, while the unstruck one costs a life.
		Meet(Box("crabfighter", 100), struck);
		Assert.Equal(1, Loss(item));
		Assert.Equal(0, Loss(struck));
		Assert.Equal(1, Loss(spike));
		// The spike costs a life only on its first touch.
		Assert.Equal(0, Loss(spike));
		Assert.Equal(1, Loss(junk));
		Assert.Equal(1, Loss(meat));
		// Junk is removed 2 s after it appears; a hitter switched on again puts itself away after 0.2 s.
		Engine.Run(2f);
		Assert.False(junk);
		hitter.SetActive(true);
		Engine.Run(0.3f);
		Assert.False(hitter.activeSelf);
	}

	[Fact]
	public void BadMeatDiesWhenItsIconIsPressedAndReleasedOnByMouseOrTouch()
	{
		// Animation and AudioSource let the death clip and impact sound be checked.
		var meat = Box("badMeat", 0, "Untagged", typeof(AI_BadMeat), typeof(Animation), typeof(AudioSource)).GetComponent<AI_BadMeat>();
		meat.transform.position = new Vector3(0, 0, 10);
		meat.impact = new AudioClip();
		var icon = Box("TargetIconBadMeat", 0);
		icon.transform.position = new Vector3(0, 0, 5);
		// off is the screen point of another box at x 3, so a press there starts away from the
		// icon.
		Vector3 on = new Vector3(640, 360, 0), off = Camera.main.WorldToScreenPoint(Box("meatBody", 3).transform.position);
		Engine.Step();
		Engine.MouseDown(0, off);
		Engine.Step();
		Engine.MouseUp(0, on);
		Engine.Step();
		// A press that starts off the icon and is released on it does nothing: no clip plays and
		// the collider stays.
		Assert.Null(meat.animation.current);
		Assert.NotNull(meat.collider);
		Engine.Touches(new Touch { phase = TouchPhase.Began, position = on });
		Engine.Step();
		Engine.Touches(new Touch { phase = TouchPhase.Ended, position = on });
		Engine.Step();
		// A touch that begins and ends on the icon kills the meat. The impact sound plays once at
		// volume 1 and the collider is removed.
		Assert.Equal("BadMeatDead", meat.animation.current);
		Assert.Equal((meat.impact, 1f), meat.audio.oneShots[0]);
		Assert.Null(meat.collider);
		Engine.Run(0.3f);
		// The icon is gone within 0.3 s.
		Assert.False(icon);
	}
}
