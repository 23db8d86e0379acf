/*
 * Tests the title screen's input. LoadTitle builds a Title scene with the title button, a hidden
 * popup and its Yes and No buttons wired into AI_title, plus a Loading scene. Drag presses on one
 * object and releases on another, and Tap sends a touch began and ended pair.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	Camera cam;
	GameObject title, popup, yes, no;

	void LoadTitle()
	{
		Engine.RegisterScene("Title", () =>
		{
			cam = Cam();
			title = Button("Title", new Vector3(0, 0, 5));
			yes = Button("GUI_Popup_Yes", new Vector3(-3, -2, 5));
			no = Button("GUI_Popup_No", new Vector3(3, -2, 5));
			popup = Obj("Popup");
			popup.SetActive(false);
			var script = Script<AI_title>();
			script.GUICamera = cam.gameObject;
			script.Popup = popup;
		});
		Engine.RegisterScene("Loading", () => Script<AI_Loading>());
		Engine.LoadScene("Title");
		Engine.Step();
	}

	void Drag(GameObject from, GameObject to)
	{
		Engine.MouseDown(0, cam.WorldToScreenPoint(from.transform.position));
		Engine.Step();
		Engine.MouseUp(0, cam.WorldToScreenPoint(to.transform.position));
		Engine.Step();
	}

	void Tap(GameObject target)
	{
		Vector2 p = cam.WorldToScreenPoint(target.transform.position);
		Engine.Touches(new Touch { phase = TouchPhase.Began, position = p });
		Engine.Step();
		Engine.Touches(new Touch { phase = TouchPhase.Ended, position = p });
		Engine.Step();
	}

	[Fact]
	public void PressAndReleaseOnTitleLoadsLoadingThenTheMap()
	{
		LoadTitle();
		// The Loading target is Map before any input, and it is emptied once Map has loaded.
		Assert.Equal("Map", AI_Loading.ToLoad);
		Click(cam, title);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Title", "Loading", "Map" }, Engine.loadedScenes);
		Assert.Equal("", AI_Loading.ToLoad);
	}

	[Fact]
	public void EscapeTogglesThePopupNoHidesItYesQuits()
	{
		LoadTitle();
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.True(popup.activeSelf);
		// Each Escape press flips the popup.
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.False(popup.activeSelf);
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Click(cam, no);
		Assert.False(popup.activeSelf);
		// The click is spent: the popup opened again stays open.
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.2f);
		Assert.True(popup.activeSelf);
		// Yes, pressed by touch, quits exactly once without loading any scene.
		Tap(yes);
		Engine.Run(0.2f);
		Assert.Equal(1, Engine.quitCount);
		Assert.Equal(new[] { "Title" }, Engine.loadedScenes);
	}

	[Fact]
	public void PressAndReleaseOnDifferentCollidersDoNothing()
	{
		LoadTitle();
		// A press and a release on different colliders neither loads a scene nor quits.
		Drag(title, yes);
		Drag(no, title);
		Engine.Run(0.2f);
		Assert.Equal(0, Engine.quitCount);
		Assert.Equal(new[] { "Title" }, Engine.loadedScenes);
	}
}
