/*
 * Checks how the Escape key and the credit back button move between scenes under an AI_GUI on a
 * camera. Each test builds and loads a scene, gives one input, runs 0.2 s, then compares the
 * record of loaded scenes or the AI_GUIpauseMenu flags.
 */
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
	Camera cam;
	AudioSource sound;

	void LoadGui(string scene)
	{
		// The builder runs when the scene loads. It sets cam and sound for the assertions after
		// it, which check buttonSound's play count.
		Engine.RegisterScene(scene, () =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUI>();
			sound = Obj("buttonSound", null, typeof(AudioSource)).GetComponent<AudioSource>();
		});
		// Some back targets go through Loading, so Loading needs a builder too. One frame is
		// stepped before any input is given.
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		PlayerPrefs.SetInt("Current", 1);
		Engine.LoadScene(scene);
		Engine.Step();
	}

	void Back()
	{
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.2f);
	}

	[Theory]
	[InlineData("Credit", "Loading", "Map")]
	[InlineData("EndingStory", "Credit")]
	[InlineData("ED", "Result")]
	[InlineData("Map", "Title")]
	public void BackKeyLeavesEachScene(string scene, params string[] next)
	{
		LoadGui(scene);
		Back();
		// Entry 0 is the scene under test, so only the scenes loaded after it are compared. For
		// example, Credit must be followed by Loading and then Map.
		Assert.Equal(next, Engine.loadedScenes.GetRange(1, Engine.loadedScenes.Count - 1));
	}

	[Fact]
	public void BackKeyInALevelTogglesPauseAndClosesHelp()
	{
		LoadGui("Level01");
		Back();
		Assert.True(AI_GUIpauseMenu.isPause);
		AI_GUIpauseMenu.isHelp = true;
		Back();
		Assert.False(AI_GUIpauseMenu.isPause);
		Assert.False(AI_GUIpauseMenu.isHelp);
		// Two Escape presses give two button sounds, and no scene change follows.
		Assert.Equal(2, sound.playCount);
		Assert.Equal(new[] { "Level01" }, Engine.loadedScenes);
	}

	[Fact]
	public void CreditBackGoesToTheMap()
	{
		LoadGui("Credit");
		Click(cam, Button("Credit_Back", new Vector3(0, 0, 5)));
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Credit", "Loading", "Map" }, Engine.loadedScenes);
	}
}
