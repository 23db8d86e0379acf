/*
 * Tests the map's talk sequence that the GO button starts. Map builds a Map scene that wires
 * AI_Talk to Talk.csv, the speakers' animations and textures, the bubble, four voices and a
 * TextMesh label typed by AI_TypingMachine. Tap sends a mouse release and steps one frame. Each
 * line takes two taps: the first completes the typed text and the second moves on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TalkTests : GameTest
{
	AI_Talk talk;
	TextMesh label;
	Camera cam;
	GameObject go;

	static Texture[] Tex(int n) => Enumerable.Range(0, n).Select(_ => new Texture()).ToArray();
	static GameObject Ani(string name) => Obj(name, null, typeof(Animation));
	static AudioSource Voice(string name) => GameObject.Find(name).audio;

	void Map()
	{
		Engine.RegisterScene("Map", () =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUI>();
			Obj("buttonSound", null, typeof(AudioSource));
			go = Button("GUI_WorldMap_GO", new Vector3(3, 3, 5));
			// All four voice objects carry the Voice tag; Voice() finds each by name to check
			// which one is playing.
			foreach (var n in new[] { "GirlVoice", "ElderVoice", "ForkVoice", "SquidVoice" })
				Obj(n, null, typeof(AudioSource)).tag = "Voice";
			talk = Script<AI_Talk>();
			talk.csv = Data("Talk.csv");
			talk.girl = Obj("girl"); talk.squid = Obj("squid"); talk.fork = Obj("fork"); talk.Elder = Obj("Elder");
			talk.Anigirl = Ani("Anigirl"); talk.Anifork = Ani("Anifork"); talk.AniElder = Ani("AniElder");
			talk.Texgirl = Sprite("Texgirl");
			// The girl's face texture is checked on the second of these two materials.
			talk.Texgirl.renderer.materials = new[] { new Material(), new Material() };
			talk.TexElder = Sprite("TexElder");
			talk.GirlTexture = Tex(5); talk.ElderTexture = Tex(3); talk.BubbleTexture = Tex(5);
			talk.EmotionalBubble = Sprite("Bubble");
			talk.BGM = Obj("BGM", null, typeof(AudioSource)).audio;
			talk.RObject = Obj("R"); talk.LObject = Obj("L"); talk.pauseBG = Sprite("pauseBG");
			talk.talkLable = Obj("talkLable", null, typeof(TextMesh), typeof(AI_TypingMachine));
			label = talk.talkLable.GetComponent<TextMesh>();
		});
		Engine.LoadScene("Map");
		Engine.Step();
	}

	static void Tap()
	{
		Engine.MouseUp(0, Vector3.zero);
		Engine.Step();
	}

	[Fact]
	public void GoOnStage2TypesEachLineWithItsSpeakerAndRaisesProgressTo3()
	{
		AI_GUImapPath.tagstate = 2;
		Map();
		Click(cam, go);
		Assert.True(AI_Talk.isTalking);
		var girl = talk.Anigirl.animation; var elder = talk.AniElder.animation;
		var girlTex = talk.Texgirl.renderer.materials[1]; var elderTex = talk.TexElder.renderer.material;
		var b = talk.BubbleTexture;
		// Talk.csv stage 2: girl normal, elder normal, girl doubt, elder sup, girl happy.
		var expect = new (Animation ani, string clip, Material mat, Texture tex, Texture bubble, string voice)[]
		{
			(girl, "normal", girlTex, talk.GirlTexture[2], null, "GirlVoice"),
			(elder, "ElderNormal", elderTex, talk.ElderTexture[1], null, "ElderVoice"),
			(girl, "doubt", girlTex, talk.GirlTexture[0], b[0], "GirlVoice"),
			(elder, "ElderSurprise", elderTex, talk.ElderTexture[2], null, "ElderVoice"),
			(girl, "happy", girlTex, talk.GirlTexture[1], b[2], "GirlVoice"),
		};
		// For each of the five lines, after 0.1 s the label holds only part of the line.
		// talkPlayer alternates between 1 (girl) and 2 (elder), and only the speaker's voice
		// plays.
		for (int i = 0; i < expect.Length; i++)
		{
			var e = expect[i];
			string line = "Stage 2 line " + (i + 1) + ".";
			Engine.Run(0.1f);
			Assert.True(label.text.Length > 0 && label.text.Length < line.Length && line.StartsWith(label.text), label.text);
			Assert.Equal(i % 2 == 0 ? 1 : 2, AI_Talk.talkPlayer);
			Assert.Equal(e.clip, e.ani.current);
			Assert.Same(e.tex, e.mat.GetTexture("_MainTex"));
			Assert.Equal(e.bubble != null, talk.EmotionalBubble.activeSelf);
			if (e.bubble != null) Assert.Same(e.bubble, talk.EmotionalBubble.renderer.material.GetTexture("_MainTex"));
			Assert.True(Voice(e.voice).isPlaying);
			Assert.False(Voice(i % 2 == 0 ? "ElderVoice" : "GirlVoice").isPlaying);
			// The first tap completes the typing, and the second goes on to the next line.
			Tap();
			Assert.Equal(line, label.text);
			Tap();
		}
		// After the last line the talk ends and the label clears. Progress and tagstate rise from
		// 2 to 3, and the BGM volume is back to 0.8.
		Engine.Step();
		Assert.False(AI_Talk.isTalking);
		Assert.Equal("", label.text);
		Assert.Equal(3, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(3, AI_GUImapPath.tagstate);
		Assert.Equal(0.8f, talk.BGM.volume);
	}

	[Fact]
	public void GoDuringATalkStartsItOverFromItsFirstLine()
	{
		AI_GUImapPath.tagstate = 2;
		Map();
		Click(cam, go);
		for (int i = 0; i < 2; i++) { Engine.Run(0.1f); Tap(); Tap(); }
		Click(cam, go);
		for (int i = 1; i <= 5; i++)
		{
			Engine.Run(0.1f);
			Tap();
			Assert.Equal("Stage 2 line " + i + ".", label.text);
			Assert.Equal(i % 2 == 1 ? 1 : 2, AI_Talk.talkPlayer);
			Tap();
		}
		Engine.Step();
		Assert.False(AI_Talk.isTalking);
	}

	[Fact]
	public void BackKeyStopsATalkWithoutLoweringProgressThenLeavesForTitle()
	{
		PlayerPrefs.SetInt("levelproccess", 6);
		AI_GUImapPath.tagstate = 2;
		Map();
		Click(cam, go);
		Engine.Run(0.3f);
		Assert.NotEqual("", label.text);
		// Escape ends the talk within two frames but keeps levelproccess at 6 and tagstate at 2; a
		// second Escape leaves for Title.
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Engine.Step();
		Assert.False(AI_Talk.isTalking);
		Assert.Equal("", label.text);
		Assert.Equal(6, PlayerPrefs.GetInt("levelproccess"));
		Assert.Equal(2, AI_GUImapPath.tagstate);
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.Equal("Title", Engine.loadedScenes.Last());
	}
}
