/*
 * Builds HUD sprites and checks how AI_GUIscore, AI_GUIcombo, AI_GUIlife and AI_GUITeach follow
 * the static AI_ScoreSystem and AI_player values. It also checks an AI_AnimatedTextureUV sprite
 * sheet, AI_CallBack effects that fade and are removed, and AI_TargetIcon turning to face the
 * camera. Results are read back from texture offsets, alpha, positions, and whether objects can
 * still be found by name.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	/// <summary>
	/// Looks the object up by name on every call, so it needs the object to still exist.
	/// </summary>
	static Material Mat(string name) => GameObject.Find(name).renderer.material;
	static Vector2 Offset(string name) => Mat(name).GetTextureOffset("_MainTex");

	/// <summary>
	/// Each hint starts raised at y 2. The hint whose AI_player flag is set is expected to drop
	/// near 0, and the others stay at 2.
	/// </summary>
	static GameObject Hint(string name)
	{
		var go = Obj(name);
		go.transform.localPosition = new Vector3(0, 2, 0);
		return go;
	}

	[Fact]
	public void HudFollowsScoreComboLivesAndHints()
	{
		AI_GUITeach teach = null;
		Camera cam = null;
		Engine.Build(() =>
		{
			cam = Cam();
			cam.gameObject.AddComponent<AI_GUIcamera2>();
			foreach (var n in new[] { "ScoreNumberSingle", "ScoreNumberTen", "ScoreNumberHundered", "ScoreNumberThou", "ScoreNumberTenThousand", "ScoreNumberhHundredThousand" })
				Sprite(n).AddComponent<AI_GUIscore>();
			foreach (var n in new[] { "ComboNumberSingle", "ComboNumberTen", "ComboNumberHundred" })
				Sprite(n).AddComponent<AI_GUIcombo>();
			for (int i = 1; i <= 5; i++) Sprite("life" + i).AddComponent<AI_GUIlife>();
			teach = Script<AI_GUITeach>();
			teach.move = Hint("move"); teach.jump = Hint("jump"); teach.attack = Hint("attack");
		});
		// Seven digits: the seventh is dropped, the other six show down the x 0.1 column.
		AI_ScoreSystem.score = 1204072;
		AI_ScoreSystem.combo = 5;
		AI_ScoreSystem.life = 3;
		AI_player.teachMove = true;
		Engine.Run(2f);
		// AI_GUIcamera2 is expected to set the camera's aspect to 1.78.
		Assert.Equal(1.78f, cam.aspect);
		// Each digit d shows at y offset 0.9 - 0.1 d. The units digit 2 gives 0.7, the tens digit
		// 7 gives 0.2, and the zeros give 0.9.
		Assert.Equal(new Vector2(0.1f, 0.7f), Offset("ScoreNumberSingle"));
		Assert.Equal(new Vector2(0.1f, 0.2f), Offset("ScoreNumberTen"));
		Assert.Equal(new Vector2(0.1f, 0.9f), Offset("ScoreNumberHundered"));
		Assert.Equal(new Vector2(0.1f, 0.5f), Offset("ScoreNumberThou"));
		Assert.Equal(new Vector2(0.1f, 0.9f), Offset("ScoreNumberTenThousand"));
		Assert.Equal(new Vector2(0.1f, 0.7f), Offset("ScoreNumberhHundredThousand"));
		// A scale of 0.1 both ways shows one tenth of the texture in each direction.
		Assert.Equal(new Vector2(0.1f, 0.1f), Mat("ScoreNumberSingle").GetTextureScale("_MainTex"));
		// Combo 5 shows; its leading zero tens and hundreds move off the digit column.
		Assert.Equal(1f, Mat("ComboNumberSingle").color.a);
		// Combo digits use the same rule with x 0: digit 5 gives 0.9 - 0.5 = 0.4. Moving x to 1
		// takes a digit off the column.
		Assert.Equal(new Vector2(0, 0.4f), Offset("ComboNumberSingle"));
		Assert.Equal(new Vector2(1, 0), Offset("ComboNumberTen"));
		Assert.Equal(new Vector2(1, 0), Offset("ComboNumberHundred"));
		// With life 3, the sprites life4 and life5 are gone.
		Assert.Null(GameObject.Find("life4"));
		Assert.Null(GameObject.Find("life5"));
		Assert.NotNull(GameObject.Find("life3"));
		Assert.InRange(teach.move.transform.localPosition.y, 0f, 0.05f);
		Assert.Equal(2f, teach.jump.transform.localPosition.y, 3);

		AI_ScoreSystem.combo = 2;
		Engine.Step();
		// A combo of 2 hides the units digit, while 5 and 6 show it.
		Assert.Equal(0f, Mat("ComboNumberSingle").color.a);
		AI_ScoreSystem.combo = 6;
		Engine.Step();
		Assert.Equal(1f, Mat("ComboNumberSingle").color.a);
		Assert.Equal(new Vector2(0, 0.3f), Offset("ComboNumberSingle"));
		// From 100 the zero tens digit is a real digit.
		AI_ScoreSystem.combo = 105;
		Engine.Step();
		// In 105, tens 0 gives 0.9 and hundreds 1 gives 0.8.
		Assert.Equal(new Vector2(0, 0.9f), Offset("ComboNumberTen"));
		Assert.Equal(new Vector2(0, 0.8f), Offset("ComboNumberHundred"));

		AI_ScoreSystem.life = 1;
		AI_player.teachMove = false;
		AI_player.teachAttack = true;
		Engine.Run(2f);
		Assert.Null(GameObject.Find("life2"));
		Assert.NotNull(GameObject.Find("life1"));
		// Clearing teachMove raises the move hint back toward 2, while attack drops.
		Assert.InRange(teach.move.transform.localPosition.y, 1.95f, 2f);
		Assert.InRange(teach.attack.transform.localPosition.y, 0f, 0.05f);
	}

	[Fact]
	public void SpriteSheetStepsAlongItsRowByTime()
	{
		var sheet = Sprite("sheet").AddComponent<AI_AnimatedTextureUV>();
		sheet.rowNumber = 1;
		var mat = sheet.renderer.material;
		// 4x4 cells, 10 frames a second: at 0.13 s cell 1 of row 1, at 0.43 s back to cell 0.
		Engine.Run(4f / 30f);
		// 4/30 s at 10 frames a second is frame 1, so x is 0.25. Row 1 of 4 gives y 0.5, and each
		// cell is a quarter each way.
		Assert.Equal(new Vector2(0.25f, 0.5f), mat.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.25f), mat.GetTextureScale("_MainTex"));
		Engine.Run(9f / 30f);
		// 13/30 s is frame 4, which wraps to cell 0 of the four-cell row.
		Assert.Equal(new Vector2(0f, 0.5f), mat.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void EffectsFadeAndAreRemovedAndIconsFaceTheCamera()
	{
		// The camera is a plain object named Main Camera that stands 10 back from the origin.
		var camera = Obj("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject hit = null, feedback = null, icon = null;
		Engine.Build(() =>
		{
			hit = Sprite("hit");
			hit.tag = "Hit";
			hit.AddComponent<AI_CallBack>();
			feedback = Sprite("feedback");
			feedback.tag = "FeedBack";
			feedback.transform.position = new Vector3(5, 0, 0);
			feedback.AddComponent<AI_CallBack>();
			icon = Sprite("icon");
			icon.transform.position = new Vector3(0, 5, 0);
			icon.AddComponent<AI_TargetIcon>();
		});
		Engine.Run(0.7f);
		Assert.Equal(0f, hit.renderer.material.color.a, 3);
		Assert.Equal(0f, feedback.renderer.material.color.a, 3);
		Assert.True(feedback.transform.localScale.x > 2f);
		// Each faces the camera. Feedback at (5, 0, 0) looks along (-5, 0, -10), and the icon at
		// (0, 5, 0) looks along (0, -5, -10).
		Assert.Equal(new Vector3(-5, 0, -10).normalized, feedback.transform.forward);
		Assert.Equal(new Vector3(0, -5, -10).normalized, icon.transform.forward);
		camera.transform.position = new Vector3(0, 5, -10);
		Engine.Run(0.4f);
		// With the camera moved level with the icon, the direction becomes (0, 0, -10), which is
		// straight back.
		Assert.Equal(Vector3.back, icon.transform.forward);
		// By 1.1 s both effects are destroyed, and Unity's == compares a destroyed object as equal
		// to null.
		Assert.True(hit == null && feedback == null);
	}
}
