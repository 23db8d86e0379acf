/*
 * Checks the map's settings panel and the hit-sound player. The first test builds a Map scene with
 * the AI_GUISetting buttons, its reset popup, an AI_SoundEffect holding ten clips and the volume
 * digit. It then presses the buttons one at a time and asserts the PlayerPrefs each press writes
 * and which marker objects are active. The second test raises AI_SoundEffect.soundPlay and checks
 * the single shot that results.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>
	/// Ten distinct clips, so a played clip can be matched to its index.
	/// </summary>
	static AudioClip[] Clips() => Enumerable.Range(0, 10).Select(i => new AudioClip()).ToArray();

	[Fact]
	public void SettingsSaveDifficultyVolumeVibrationAndSoundAndResetOrCreditLeave()
	{
		PlayerPrefs.SetInt("Volume", 2);
		AI_GUImapPath.tagstate = 3;
		Camera cam = null;
		AI_GUISetting set = null;
		AI_SoundEffect fx = null;
		GameObject digit = null;
		var at = new Dictionary<string, GameObject>();
		// The first two buttons are parented to set.Diff, so hiding Diff hides them too.
		string[] names = { "GUI_Difficult_EasyOff", "GUI_Difficult_HardOff", "Setting_Slide_Sub", "Setting_Slide_Add",
			"Setting_Off", "Setting_On", "Setting_C", "Setting_Reset", "Setting_Credit" };
		GameObject[] Objs(int n) => Enumerable.Range(0, n).Select(i => Obj("Mark")).ToArray();
		Engine.RegisterScene("Map", () =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUI>();
			Obj("buttonSound", null, typeof(AudioSource));
			set = Script<AI_GUISetting>();
			set.GCamera = cam.gameObject;
			set.Diff = Obj("Diff");
			set.popup = Obj("Popup");
			set.hard = Objs(2); set.VibrateSetting = Objs(2); set.Selected = Objs(10);
			for (int i = 0; i < names.Length; i++)
				at[names[i]] = Button(names[i], new Vector3(-8 + 2 * i, 0, 5), i < 2 ? set.Diff.transform : null);
			at["Yes"] = Button("GUI_Popup_Reset_Yes", new Vector3(-2, 3, 5), set.popup.transform);
			at["No"] = Button("GUI_Popup_Reset_No", new Vector3(2, 3, 5), set.popup.transform);
			set.popup.SetActive(false);
			fx = Script<AI_SoundEffect>();
			fx.gameObject.AddComponent<AudioSource>();
			fx.sounds = Clips();
			digit = Sprite("VolumeDigit");
			digit.AddComponent<AI_SettingVolumeNumber>();
		});
		void Press(string b) { Click(cam, at[b]); Engine.Step(); }
		Engine.LoadScene("Map");
		Engine.Step();
		Assert.True(set.Diff.activeSelf);
		// At the start, with Volume 2 and tagstate 3, the difficulty panel shows, along with
		// hard[1], VibrateSetting[1] and Selected[0].
		Assert.True(set.hard[1].activeSelf && set.VibrateSetting[1].activeSelf && set.Selected[0].activeSelf);

		Press("GUI_Difficult_HardOff");
		Assert.True(AI_GUISetting.ishard && set.hard[0].activeSelf && !set.hard[1].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isHard"));
		Press("GUI_Difficult_EasyOff");
		Assert.False(AI_GUISetting.ishard);
		Assert.Equal(0, PlayerPrefs.GetInt("isHard"));
		// At tagstate 4 the difficulty panel is expected to hide on the next frame.
		AI_GUImapPath.tagstate = 4;
		Engine.Step();
		Assert.False(set.Diff.activeSelf);

		Press("Setting_Slide_Sub");
		// Two Sub presses from 2 stop at 1, and Add with the volume forced to 9 stays at 9. The
		// digit offset is 0.9 − 0.1·volume, so 1 → 0.8 and 2 → 0.7.
		Press("Setting_Slide_Sub");
		Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
		Assert.Equal(new Vector2(0.5f, 0.8f), digit.renderer.material.GetTextureOffset("_MainTex"));
		Press("Setting_Slide_Add");
		Assert.Equal(2, PlayerPrefs.GetInt("Volume"));
		Assert.Equal(new Vector2(0.5f, 0.7f), digit.renderer.material.GetTextureOffset("_MainTex"));
		AI_SoundEffect.soundVolume = 9;
		Press("Setting_Slide_Add");
		Assert.Equal(9, PlayerPrefs.GetInt("Volume"));
		// Each volume press plays one shot at the new volume divided by 9: 1/9, 1/9, 2/9 and then
		// 9/9.
		Assert.Equal(new[] { 1 / 9f, 1 / 9f, 2 / 9f, 1f }, fx.audio.oneShots.Select(s => s.volume));

		// The stored flag is inverted: Off writes Vibrate 1 and clears AI_ScoreSystem.Vibrate,
		// while On writes 0.
		Press("Setting_Off");
		Assert.Equal(1, PlayerPrefs.GetInt("Vibrate"));
		Assert.True(!AI_ScoreSystem.Vibrate && set.VibrateSetting[0].activeSelf && !set.VibrateSetting[1].activeSelf);
		Press("Setting_On");
		Assert.Equal(0, PlayerPrefs.GetInt("Vibrate"));
		Assert.True(AI_ScoreSystem.Vibrate && set.VibrateSetting[1].activeSelf);

		// Setting_C picks sound 2, marks only Selected[2] and plays that clip as the fifth shot.
		Press("Setting_C");
		Assert.Equal(2, PlayerPrefs.GetInt("soundID"));
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => set.Selected[i].activeSelf));
		Assert.Equal(fx.sounds[2], fx.audio.oneShots.Last().clip);
		Assert.Equal(5, fx.audio.oneShots.Count);

		// Reset asks first; No closes the popup, while Yes loads Title and removes the soundID
		// key.
		Press("Setting_Reset");
		Assert.True(set.popup.activeSelf);
		Press("No");
		Assert.False(set.popup.activeSelf);
		Press("Setting_Reset");
		Press("Yes");
		Assert.Equal("Title", Engine.loadedScenes.Last());
		Assert.False(PlayerPrefs.HasKey("soundID"));

		// Map is loaded again because Yes left it.
		Engine.LoadScene("Map");
		Engine.Step();
		Press("Setting_Credit");
		Assert.Equal("Credit", Engine.loadedScenes.Last());
	}

	[Fact]
	public void RaisedHitSoundPlaysTheChosenClipOnceAtTheSetVolume()
	{
		var fx = Script<AI_SoundEffect>();
		fx.gameObject.AddComponent<AudioSource>();
		fx.sounds = Clips();
		AI_ScoreSystem.id = 3;
		AI_SoundEffect.soundVolume = 6;
		AI_SoundEffect.soundPlay = true;
		// Two frames are enough for the flag to be cleared and for exactly one shot of clip 3 to
		// play at 6/9.
		Engine.Step();
		Engine.Step();
		Assert.False(AI_SoundEffect.soundPlay);
		Assert.Equal(new[] { (fx.sounds[3], 6 / 9f) }, fx.audio.oneShots);
	}
}
