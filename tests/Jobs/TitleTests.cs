using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void PressAndReleaseOnTitleLoadsLoadingThenTheMap()
	{
		GameObject title = null, popup = null;
		Camera cam = null;
		Engine.RegisterScene("Title", () =>
		{
			cam = Cam();
			title = Button("Title", new Vector3(0, 0, 5));
			popup = Obj("Popup");
			var script = Script<AI_title>();
			script.GUICamera = cam.gameObject;
			script.Popup = popup;
		});
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		Engine.LoadScene("Title");
		Engine.Step();
		Assert.Equal("Map", AI_Loading.ToLoad);
		Click(cam, title);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Title", "Loading", "Map" }, Engine.loadedScenes);
		Assert.Equal("", AI_Loading.ToLoad);
	}
}
