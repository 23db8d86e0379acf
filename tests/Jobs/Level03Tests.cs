using System.Linq;
using UnityEngine;
using Xunit;

public class Level03Tests : GameTest
{
	[Fact]
	public void RunSlowsPlaysItsEndingJumpsSwapsTheWaveAndLoadsResultWhileStruckItemsEmptyTheirSlots()
	{
		AI_Level03Ani ani = null;
		AI_Level03AnimationControl control = null;
		GameObject space = null;
		Engine.RegisterScene("Level03", () =>
		{
			var path = Script<iTweenPath>("path");
			path.pathName = "run";
			path.nodes.AddRange(new[] { Vector3.zero, new Vector3(30, 0, 20), new Vector3(60, 0, 0), new Vector3(90, 0, 20) });
			ani = Script<AI_Level03Ani>();
			ani.m_PathName = "run";
			ani.balancePoint = 100;
			ani.blackPlane = Sprite("black");
			ani.character = Obj("character").transform;
			ani.player = Obj("player", ani.character, typeof(Animation), typeof(BoxCollider));
			ani.player.tag = "Player";
			ani.girlPosition = Obj("girlPosition").transform;
			ani.trail = Obj("trail");
			ani.waveOld = Obj("waveOld");
			ani.waveNew = Engine.Prefab(Obj("wave"));
			ani.Ani = Obj("take", null, typeof(Animation));
			Obj("end", null, typeof(BoxCollider), typeof(AI_Level03Ending)).GetComponent<AI_Level03Ending>().player = ani.player;
			control = Script<AI_Level03AnimationControl>();
			control.gameObject.AddComponent<Animation>();
			control.waveOld = Obj("sea");
			control.waveNew = Engine.Prefab(Obj("sea2"));
			// three items under Notes and a bad meat, a weapon on item 1 and the meat
			Cam();
			Script<AI_Level03>();
			var notes = Obj("Notes").transform;
			space = Engine.Prefab(Obj("space"));
			foreach (var name in new[] { "0", "1", "2", "badMeat(Clone)" })
			{
				var item = Obj(name, name.Length > 1 ? null : notes, typeof(BoxCollider), typeof(AI_HitItem));
				item.transform.position = new Vector3(name == "0" ? 0 : name == "2" ? 20 : 10, -100, 0);
				item.GetComponent<AI_HitItem>().space = space;
				item.GetComponent<AI_HitItem>().hit = Engine.Prefab(Obj("hitEffect"));
			}
			Obj("weaponTrigger", null, typeof(BoxCollider)).transform.position = new Vector3(10, -100, 0);
		});
		// a lost run of another level is left behind; Level03 starts its own
		AI_ScoreSystem.life = 0;
		AI_ScoreSystem.hitscore = AI_ScoreSystem.maxcombo = AI_ScoreSystem.combo = 40;
		Engine.LoadScene("Level03");
		Engine.Step();
		Assert.Equal(1000, AI_ScoreSystem.hitscore); // the bad meat is not scored
		Assert.Equal(3, AI_ScoreSystem.life);
		Assert.Equal(1033, AI_ScoreSystem.score); // one of three items struck: reach 33
		AI_ScoreSystem.combo = 5; // as five notes in a row leave it
		Assert.Equal(new[] { "0", "space", "2" }, AI_Level03.child.Select(c => c.name));
		Assert.Same(space, AI_Level03.child[1]);
		Engine.Press(KeyCode.G);
		Engine.Step();
		Assert.Equal("Level03Take02", control.animation.current);
		Assert.Null(GameObject.Find("sea"));
		// past 60 % the run slows to a stop, and the ending take plays a second later
		Assert.True(RunUntil(() => ani.player.animation.played.Contains("Level03Ending"), 6));
		Assert.InRange(Time.time, 3.9f, 4.2f);
		float x = ani.character.position.x;
		Engine.Run(3);
		Assert.InRange(ani.character.position.x - x, 0f, 1f);
		// then it speeds up again; past 83 % the final jump, the second take and the new wave
		Assert.True(RunUntil(() => ani.Ani.animation.played.Contains("Level03Take02"), 10));
		Assert.Contains("Jump", ani.player.animation.played);
		Assert.Same(ani.transform, ani.girlPosition.parent);
		Assert.Null(GameObject.Find("waveOld"));
		Assert.Null(GameObject.Find("trail"));
		Assert.NotNull(GameObject.Find("wave(Clone)"));
		Assert.True(ani.player.transform.position.y < 0);
		Assert.True(RunUntil(() => Engine.loadedScenes.Last() == "Result", 5));
		Assert.Equal("Level03", PlayerPrefs.GetString("lastLevel"));
		Assert.Equal(2033, PlayerPrefs.GetInt("EasyLevel03Score")); // 200 a point of max combo
		Assert.Equal(5, PlayerPrefs.GetInt("EasyLevel03Combo"));
		Assert.Equal(33, PlayerPrefs.GetInt("EasyLevel03Reach"));
		// a replay that loses its last life goes to Result at once
		Engine.LoadScene("Level03");
		Engine.Step();
		AI_ScoreSystem.life = 0;
		Engine.Step();
		Assert.Equal("Result", Engine.loadedScenes.Last());
	}
}
