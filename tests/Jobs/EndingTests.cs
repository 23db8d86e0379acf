/*
 * Drives an AI_EDAnimation through its ending. LoadED builds its four cameras, white plane, actors
 * and two audio sources. The first test runs time and sends the animation-event messages in order,
 * checking camera switches, clips, music and the plane's fade. The Load message stores the run's
 * score, combo, reach and rank in PlayerPrefs, and Result follows about 2 s later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
	AI_EDAnimation ed;

	static GameObject Actor(string name, bool active = true)
	{
		var go = Obj(name, null, typeof(Animation));
		go.SetActive(active);
		return go;
	}

	void LoadED()
	{
		Engine.RegisterScene("ED", () =>
		{
			ed = Script<AI_EDAnimation>("EDAnimation");
			ed.mCamera = Cam("cam1").gameObject; ed.mCamera2 = Cam("cam2").gameObject;
			ed.mCamera3 = Cam("cam3").gameObject; ed.mCamera4 = Cam("cam4").gameObject;
			// Only the first camera starts active. Each change event is expected to switch on the
			// next camera and switch off the one before.
			ed.mCamera2.SetActive(false); ed.mCamera3.SetActive(false); ed.mCamera4.SetActive(false);
			ed.whitePlane = Sprite("whitePlane");
			// squid and girl start hidden and are expected to appear between 0.3 and 0.45 s.
			ed.squid = Actor("squid", false); ed.girl = Actor("girl", false);
			ed.squidR = Actor("squidR"); ed.squidL = Actor("squidL"); ed.girlChild = Actor("girlChild");
			ed.ed1 = Obj("ed1", null, typeof(AudioSource)).audio;
			ed.ed2 = Obj("ed2", null, typeof(AudioSource)).audio;
		});
		Engine.LoadScene("ED");
	}

	/// <summary>
	/// SendMessage calls the method of that name on the object, as an animation event would.
	/// </summary>
	void Event(string name) => ed.gameObject.SendMessage(name);
	static bool On(GameObject go) => go.activeSelf;

	[Fact]
	public void EndingPlaysItsTakesThenRanksTheRunAndLoadsResult()
	{
		LoadED();
		Engine.Step();
		float a = ed.whitePlane.renderer.material.color.a;
		// One frame in, the plane is just under opaque, so its fade toward clear has begun.
		Assert.True(a > 0.9f && a < 1f);
		Engine.Run(0.3f);
		Assert.False(On(ed.squid) || On(ed.girl));
		Engine.Run(0.15f);
		Assert.True(On(ed.squid) && On(ed.girl));
		Engine.Run(0.9f);
		// The first camera holds z 0 until about 1.35 s and has moved by 1.55 s.
		Assert.Equal(0f, ed.mCamera.transform.localPosition.z);
		Engine.Run(0.2f);
		Assert.NotEqual(0f, ed.mCamera.transform.localPosition.z);
		Engine.Run(0.6f);
		Assert.Equal(0f, ed.whitePlane.renderer.material.color.a, 3);

		Event("girlED02Change");
		Assert.Equal("ED02Girl", ed.girlChild.animation.current);
		Assert.True(On(ed.mCamera2) && !On(ed.mCamera) && ed.ed1.isPlaying);
		Event("SquidED03change");
		Assert.Equal("SquidRHand", ed.squidR.animation.current);
		Assert.Equal("SquidLHand", ed.squidL.animation.current);
		Assert.Equal("ED03Squid", ed.squid.animation.current);
		Assert.True(On(ed.mCamera3) && !On(ed.mCamera2));
		Event("girlED04Change");
		Assert.Equal("ED04Girl", ed.girlChild.animation.current);
		Assert.True(On(ed.mCamera4) && !On(ed.mCamera3));
		Event("FadeOut");
		Assert.True(ed.ed2.isPlaying);
		Engine.Run(1f);
		Assert.Equal(1f, ed.whitePlane.renderer.material.color.a, 3);

		// Maxcombo 60 over 137 is about 0.44, above 0.4, and the score ends in 91, above 90, so
		// the rank is s.
		AI_ScoreSystem.score = 12391;
		AI_ScoreSystem.maxcombo = 60;
		AI_ScoreSystem.reach = 7;
		Event("Load");
		Assert.Equal(12391, PlayerPrefs.GetInt("EDScore"));
		Assert.Equal(60, PlayerPrefs.GetInt("EDCombo"));
		Assert.Equal(7, PlayerPrefs.GetInt("EDReach"));
		Assert.Equal("s", PlayerPrefs.GetString("EDRank"));
		Assert.Equal("ED", PlayerPrefs.GetString("lastLevel"));
		// Result is expected to load between 1.9 and 2.1 s after Load.
		Engine.Run(1.9f);
		Assert.Equal("ED", Engine.loadedScenes.Last());
		Engine.Run(0.2f);
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}

	// Max combo against 137 (over 0.4, 0.3, 0.2) plus the last two score digits (over 90, 85, 80).
	[Theory]
	[InlineData(55, 1291, "s")]
	[InlineData(54, 90, "a")]
	[InlineData(28, 81, "b")]
	[InlineData(28, 80, "c")]
	public void LoadRanksByMaxComboAndLastTwoScoreDigits(int maxcombo, int score, string rank)
	{
		LoadED();
		AI_ScoreSystem.maxcombo = maxcombo;
		AI_ScoreSystem.score = score;
		Event("Load");
		// Tracing the data: 55 of 137 is 0.401 and 1291 ends in 91, which gives s. 54 is 0.394 and
		// 90 is not over 90, which gives a. 28 is 0.204, so 81 gives b, while 80, not over 80,
		// drops to c.
		Assert.Equal(rank, PlayerPrefs.GetString("EDRank"));
	}
}
