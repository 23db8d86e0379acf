using System.Linq;
using UnityEngine;
using Xunit;

public class Level02testTests : GameTest
{
	[Fact]
	public void RunsTheSpiralFromPathDummyWithLanesJumpAndAttack()
	{
		AI_Level02test t = null;
		Engine.RegisterScene("Level02test", () =>
		{
			t = Script<AI_Level02test>();
			t.pathDummy = Obj("pathDummy");
			t.pathDummy.transform.position = new Vector3(10, 0, 0);
			t.balancePoint = 13;
			t.speed = 0.1f;
			t.character = Obj("character").transform;
			t.player = Obj("player", t.character, typeof(Animation));
			// the girl's collider on the player, on layer 0: the old mask 11 (layers 0, 1, 3) took it for the floor
			Obj("girl", t.player.transform, typeof(BoxCollider));
			t.girlPosition = Obj("girlPosition").transform;
			t.inks = new[] { Obj("ink01"), Obj("ink02"), Obj("ink03") };
			t.crabfighter = Obj("crabfighter");
			t.crabfighter.SetActive(false);
			var floor = Obj("floor", null, typeof(BoxCollider));
			floor.layer = 11;
			floor.transform.position = new Vector3(0, 0.5f, 0); // a deck with its top at y 1
			floor.transform.localScale = new Vector3(100, 1, 100);
		});
		Engine.LoadScene("Level02test");
		var p = t.player.transform;
		// the dummy climbed 2 and turned -30 degrees per point
		Assert.Equal(26f, t.pathDummy.transform.position.y, 3);
		var spiral = Enumerable.Range(0, 13).Select(i => Quaternion.AngleAxis(-30 * i, Vector3.up) * new Vector3(10, 0, 0) + Vector3.up * 2 * i).ToArray();
		float at = 5;
		for (int i = 0; i < 44; i++)
		{
			Engine.Step();
			at += Time.deltaTime * 0.1f;
		}
		Engine.Step(); // the character is placed before the step forward
		var on = iTween.PointOnPath(spiral, at % 1f);
		Assert.True(Vector3.Distance(new Vector3(on.x, 0, on.z), Vector3.Scale(t.character.position, new Vector3(1, 0, 1))) < 0.01f);
		Assert.Equal(1f, p.position.y, 3);
		// a swipe is no click; a click attacks
		Engine.MouseDown(0, new Vector3(300, 300));
		Engine.Step();
		Engine.MouseUp(0, new Vector3(500, 300));
		Engine.Step();
		Assert.DoesNotContain("Attack_S", t.player.animation.played);
		Engine.MouseDown(0, new Vector3(300, 300));
		Engine.Step();
		Engine.MouseUp(0, new Vector3(300, 300));
		Engine.Step();
		Assert.Equal("Attack_S", t.player.animation.current);
		Assert.True(t.crabfighter.activeSelf);
		// lanes 1 to 3, the arrows also put the weapon away
		Engine.Press(KeyCode.LeftArrow);
		Engine.Step();
		Engine.Press(KeyCode.A);
		Engine.Run(1);
		Assert.Equal(-4.4f, p.localPosition.x, 2);
		Assert.False(t.crabfighter.activeSelf);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Assert.True(t.crabfighter.activeSelf);
		Engine.Press(KeyCode.D);
		Engine.Step();
		Engine.Press(KeyCode.RightArrow);
		Engine.Step();
		Engine.Press(KeyCode.D);
		Engine.Run(1);
		Assert.Equal(7.6f, p.localPosition.x, 2);
		// W leaves the floor (jump now subtracts jumpForce, not jumpForce * deltaTime) and lands again
		Engine.Press(KeyCode.W);
		Engine.Run(5 / 30f);
		Assert.InRange(p.position.y, 3f, 5f);
		Assert.Equal(1u, AI_Level02test.jumpState);
		Engine.Run(1);
		Assert.Equal(1f, p.position.y, 3);
		Assert.Equal(0u, AI_Level02test.jumpState);
	}
}
