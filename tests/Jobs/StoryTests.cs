/*
 * Tests the story scroller and the comic camera. LoadStory seeds levelproccess and registers a
 * scene with AI_Story on an object named Text, plus a Loading scene. The story tests hold the
 * mouse and wait for the next scene.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	Transform text;

	void LoadStory(string scene, int progress)
	{
		PlayerPrefs.SetInt("levelproccess", progress);
		Engine.RegisterScene(scene, () => text = Script<AI_Story>("Text").transform);
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		Engine.LoadScene(scene);
	}

	[Fact]
	public void StoryScrollsFasterWhileHeldThenLeadsToTheMapWithProgress2()
	{
		LoadStory("Start", 0);
		Engine.MouseHold(0, true);
		Engine.Run(1);
		// Held, the text rises about 1 in the first second; released, it rises only about 0.2 more
		// in the next.
		Assert.InRange(text.localPosition.y, 0.95f, 1.05f);
		Engine.MouseHold(0, false);
		Engine.Run(1);
		Assert.InRange(text.localPosition.y, 1.15f, 1.25f);
		Engine.MouseHold(0, true);
		Assert.True(RunUntil(() => Engine.loadedScenes.Contains("Map"), 5));
		Assert.Equal(new[] { "Start", "Loading", "Map" }, Engine.loadedScenes);
		Assert.Equal(2, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(2, AI_GUImapPath.tagstate);
	}

	[Theory]
	[InlineData("Start", "Loading", 2)]
	[InlineData("EndingStory", "Credit", 1)]
	public void LaterProgressIsKeptAndOtherScenesEndInTheCredits(string scene, string next, int tagstate)
	{
		// Progress 7 must be kept; Start leads to Loading with tagstate 2, and EndingStory to
		// Credit with tagstate 1.
		LoadStory(scene, 7);
		Engine.MouseHold(0, true);
		Assert.True(RunUntil(() => Engine.loadedScenes.Count > 1, 6));
		Assert.Equal(next, Engine.loadedScenes[1]);
		Assert.Equal(7, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(tagstate, AI_GUImapPath.tagstate);
	}

	[Fact]
	public void ComicCameraLeansWithTheTiltClamped()
	{
		var cam = Script<AI_ComicCamera>().transform;
		void Lean(float x, float y, float pitch, float yaw)
		{
			Engine.Tilt(new Vector3(x, y, 0.7f));
			Engine.Run(5);
			Assert.InRange(Quaternion.Angle(cam.rotation, Quaternion.Euler(pitch, yaw, 0)), 0, 0.5f);
		}
		// Pitch follows −40·y clamped to [−19, 5], and yaw follows 12·x clamped to [−12, 12]. So
		// (0.5, 0.25) → (−10, 6), (3, −3) → (5, 12) and (−3, 3) → (−19, −12).
		Lean(0.5f, 0.25f, -10, 6);
		Lean(3, -3, 5, 12);
		Lean(-3, 3, -19, -12);
	}
}
