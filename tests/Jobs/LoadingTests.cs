/*
 * Tests for AI_Loading register a Loading scene, set ToLoad and the saved Current level, and check
 * the order in which scenes load.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	/// <summary>
	/// A non-empty ToLoad wins over Current. Otherwise Current picks the level, with 8 going to
	/// Start and 9 going to EndingStory.
	/// </summary>
	[Theory]
	[InlineData("Map", 1, "Map")]
	[InlineData("", 1, "Level01")]
	[InlineData("", 2, "Level02")]
	[InlineData("", 3, "Level03")]
	[InlineData("", 4, "Level04")]
	[InlineData("", 6, "Level06")]
	[InlineData("", 8, "Start")]
	[InlineData("", 9, "EndingStory")]
	public void LoadsTheMapWhenAskedOtherwiseTheCurrentLevel(string toLoad, int current, string scene)
	{
		AI_Loading.ToLoad = toLoad;
		PlayerPrefs.SetInt("Current", current);
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		Engine.LoadScene("Loading");
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Loading", scene }, Engine.loadedScenes);
		// ToLoad is cleared once used, so a later Loading falls back to Current.
		Assert.Equal("", AI_Loading.ToLoad);
	}

	[Fact]
	public void BackKeyWhileLoadingGoesToTheMap()
	{
		Engine.RegisterScene("Loading", () =>
		{
			Script<AI_Loading>();
			Cam().gameObject.AddComponent<AI_GUI>();
			Obj("buttonSound", null, typeof(AudioSource));
		});
		Engine.LoadScene("Loading");
		// No level saved yet: the loading screen waits.
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Loading" }, Engine.loadedScenes);
		// Escape then loads Map, and afterwards isBack is false again.
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Loading", "Map" }, Engine.loadedScenes);
		Assert.False(AI_Loading.isBack);
		// the back key in the frame the level load begins comes too late; the next Loading ignores it
		PlayerPrefs.SetInt("Current", 4);
		Engine.LoadScene("Loading");
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Engine.LoadScene("Loading");
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Loading", "Map", "Loading", "Level04", "Loading", "Level04" }, Engine.loadedScenes);
	}
}
