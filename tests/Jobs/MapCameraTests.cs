/*
 * Tests for AI_GUIMapMove: Map builds a GUI camera at a given spot along with the script, and Drag
 * turns world points into screen points through that camera to feed a press, a move, a still frame
 * and a release.
 */
using UnityEngine;
using Xunit;

public class MapCameraTests : GameTest
{
	Camera cam;
	AI_GUIMapMove move;

	void Map(Vector3 camAt)
	{
		cam = Cam();
		cam.transform.position = camAt;
		move = Script<AI_GUIMapMove>();
		move.GUIcamera = cam.gameObject;
		move.playerTag = Obj("Tag");
	}

	// Press on a world point, move the held pointer by dx world units, hold still a frame, release.
	void Drag(Vector3 at, float dx)
	{
		Vector3 from = cam.WorldToScreenPoint(at), to = cam.WorldToScreenPoint(at + new Vector3(dx, 0, 0));
		Engine.MouseDown(0, from);
		Engine.Step();
		Engine.MouseMove(to);
		Engine.Step();
		Engine.Step();
		Engine.MouseUp(0, to);
		Engine.Step();
	}

	[Fact]
	public void CameraGlidesToTheStageAndADragPastTheBoundsEasesBack()
	{
		Map(new Vector3(0, 0, -10));
		Button("MapBG", new Vector3(0, 0, 5)).transform.localScale = new Vector3(100, 100, 1);
		Engine.Run(1.1f);
		// After 1.1 seconds the camera has settled at y 0.2, and tagstate 5 then sends it to (1.5,
		// -1.3).
		Assert.Equal(new Vector3(0, 0.2f, -10), cam.transform.position);
		AI_GUImapPath.tagstate = 5;
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(1.5f, -1.3f, -10), cam.transform.position);

		// Points 15 ahead of the camera lie on the background at z 5. The camera moves against the
		// drag: a drag of 1 right takes x from 1.5 to 0.5, then 2 more take it to -1.5, past the
		// bound, and it eases back to 0.
		Drag(cam.transform.position + new Vector3(0, 0, 15), 1f);
		Assert.Equal(0.5f, cam.transform.position.x, 3);
		Drag(cam.transform.position + new Vector3(0, 0, 15), 2f);
		Assert.Equal(-1.5f, cam.transform.position.x, 3);
		Engine.Run(0.3f);
		Assert.Equal(new Vector3(0, -1.3f, -10), cam.transform.position);
	}

	[Fact]
	public void DraggingTheVolumeLabelLeftRaisesTheMusicAndRightLowersIt()
	{
		Map(new Vector3(0, 0.2f, -10));
		var label = Button("GUI_Setting_Lable", new Vector3(-4.5f, 0.2f, 0));
		move.settingLable = label;
		move.BGM = Obj("BGM", null, typeof(AudioSource)).audio;
		Engine.Run(1.1f);
		// Dragging the label 1 to the left sets the volume to 0.8 and slides the label to x -7.
		// Dragging it 1 to the right sets 0.2 and returns it to -4.5.
		Drag(label.transform.position, -1f);
		Assert.Equal(0.8f, move.BGM.volume);
		Engine.Run(0.6f);
		Assert.Equal(-7f, label.transform.position.x, 3);
		Drag(label.transform.position, 1f);
		Assert.Equal(0.2f, move.BGM.volume);
		Engine.Run(0.6f);
		Assert.Equal(-4.5f, label.transform.position.x, 3);
	}
}
