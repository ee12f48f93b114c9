/*
 * Drives levels of the game through the GameTest host and checks what the player sees and what the
 * game state records. Tests load a level with `Load` or `LoadLevel`, advance time with `Host.Run`
 * and `Host.Frame`, and use `Ready` to reach play. They then place tagged pieces with `Piece` and
 * raise collisions with `Collide` or `SendMessage`. The HUD, the score label, bullet icons and
 * `Common.instance` show the results. Several expected numbers rest on timings observed here, such
 * as the prepare phase ending between 1.4 and 1.5 seconds after a level loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Collects the game objects of every live BulletIconControl; the HUD keeps one icon per bullet
	/// still to be fired, so the array length is the bullets left.
	/// </summary>
	static GameObject[] Icons() { return GameObject.FindObjectsOfType(typeof(BulletIconControl)).Select(i => ((Component)i).gameObject).ToArray(); }

	[Fact]
	public void LevelStartLaysOutTheHudAndReadiesTheFirstBullet()
	{
		Common.instance.SetItemCount(2);
		Load("level_1");
		// The three icons are spaced 37 units apart, starting at -115.
		Assert.Equal(new float[] { -115, -78, -41 }, Icons().Select(i => i.transform.localPosition.x));
		LevelScoreProcessControl bar = Find("levelProcessBar").GetComponent<LevelScoreProcessControl>();
		Assert.Equal(new float[] { -51.75f, 50.75f, 102 }, new[] { bar.star1, bar.star2, bar.star3 }.Select(s => s.transform.localPosition.x));
		Assert.Equal("0", Text("getScoreLabel"));
		Assert.Equal(1, Common.instance.GetCurLevel());
		Assert.Contains("StartLevel level_1", Umeng.Analytics.Calls);
		// At 1.4 seconds the level is still preparing and only the next 0.1 seconds moves it to
		// play, so the switch falls in that window.
		Host.Run(1.4f);
		Assert.Equal("第1关", Text("LevelLabel"));
		Assert.Equal("2", Text("itemNum"));
		Assert.Equal(defines.MainGameStatus.GamePrepare, Common.instance.GetGameStatus());
		Host.Run(0.1f);
		Assert.Equal(defines.MainGameStatus.GamePlay, Common.instance.GetGameStatus());
		Assert.NotNull(GameObject.FindWithTag("Bullet"));
	}

	[Fact]
	public void LevelFiveGivesThreeThrowItemsOnceAndThenRemovesItsTip()
	{
		// The second `Load` of level_5 checks that the three throw items are granted only on the
		// first entry and that the tip object is gone by the next frame.
		LoadLevel("level_5", g => Scenes.Make("TipItem"));
		Assert.Equal(3, Common.instance.GetItemCount());
		Load("level_5");
		Host.Frame();
		Assert.Equal(3, Common.instance.GetItemCount());
		Assert.Null(Find("TipItem"));
	}

	[Fact]
	public void ADiamondLevelHidesTheScoreAndItems()
	{
		LoadLevel("level_1", g => g.isDiamondLevel = true);
		// A diamond level must not create any of these HUD objects, so each lookup finds nothing.
		foreach (string name in new[] { "getScoreLabel", "levelProcessBar", "LevelLabel", "BtnReplay", "BtnItem1" }) Assert.Null(Find(name));
	}

	[Fact]
	public void HoldingAimsTheCannonAndReleasingFiresTowardThePointer()
	{
		Ready();
		// The aim point is given in world space and turned into a screen point because the host's
		// press and release take screen coordinates.
		Vector2 screen = Camera.main.WorldToScreenPoint(new Vector2(4, 1));
		Host.Press(screen);
		Host.Frame();
		Assert.True(Find("arrowLine").activeSelf);
		// The expected values treat the aim as the direction (9,4): the cannon turns to atan2(4,9)
		// ≈ 23.96°, and the bullet leaves along that unit vector at speed 20, about (18.28, 8.12).
		Assert.Equal(Mathf.Atan2(4, 9) * Mathf.Rad2Deg, Find("catcannon").transform.rotation.eulerAngles.z, 3);
		Host.Release(screen);
		Host.Frame();
		GameObject bullet = GameObject.FindWithTag("Bullet");
		Assert.Equal(new Vector2(9, 4).normalized * 20, bullet.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal("shoot", bullet.GetComponent<AudioSource>().Played.Single().name);
		// Firing uses up one of the three icons, leaving two.
		Assert.Equal(2, Icons().Length);
		Assert.True(Common.instance.getBulletFly());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void NothingAimsOrFiresWhileAUiPressTheUnlockBoardOrAnotherStatusHolds(int hold)
	{
		Ready();
		// Each case sets one blocking condition; in all three the press and release must leave no
		// aim line, a still bullet and all three icons.
		if (hold == 0) Common.instance.setInUIPress(true);
		if (hold == 1) Common.instance.setUnlockBoard(true);
		if (hold == 2) Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
		Fire(new Vector2(4, 1));
		Assert.Null(Find("arrowLine"));
		Assert.Equal(Vector2.zero, GameObject.FindWithTag("Bullet").GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(3, Icons().Length);
	}

	[Fact]
	public void AWallTurnsTheBulletAndItsLastHitBringsTheNextBullet()
	{
		Ready();
		// With hitTimes at 2, the first wall hit only turns the bullet and the second one ends it.
		GameObject.FindWithTag("Bullet").GetComponent<BulletControl>().hitTimes = 2;
		GameObject bullet = Shoot(), wall = Piece("wall", "Wall", 6);
		Vector2 v = bullet.GetComponent<Rigidbody2D>().velocity;
		Collide(bullet, wall, new Vector2(-1, 0));
		// The wall normal (-1,0) flips the x velocity and keeps y, so (18.28, 8.12) would become
		// (-18.28, 8.12).
		Assert.Equal(new Vector2(-v.x, v.y), bullet.GetComponent<Rigidbody2D>().velocity);
		Assert.True(bullet.activeSelf);
		Collide(bullet, wall, new Vector2(-1, 0));
		Assert.False(bullet.activeSelf);
		// The next bullet appears between 0.9 and 1.0 seconds after the last hit, and the game
		// stays in play.
		Host.Run(0.9f);
		Assert.Null(GameObject.FindWithTag("Bullet"));
		Host.Run(0.1f);
		Assert.NotNull(GameObject.FindWithTag("Bullet"));
		Assert.Equal(defines.MainGameStatus.GamePlay, Common.instance.GetGameStatus());
	}

	[Fact]
	public void TheBulletBreaksThroughMonstersRopesBalloonsShieldsAndIce()
	{
		Ready();
		// A hitTimes of 9 keeps the bullet alive through the five collisions below.
		GameObject.FindWithTag("Bullet").GetComponent<BulletControl>().hitTimes = 9;
		GameObject bullet = Shoot();
		GameObject rope = Piece("rope", "rope", 1), balloon = Piece("balloon", "BallonBroken", 2), shield = Piece("s", "sheild", 3), shieldB = Piece("sB", "sheildB", 3);
		GameObject ice = Piece("ice", "ice", 4, typeof(ScoreControl));
		ice.GetComponent<ScoreControl>().hitScore = 300;
		// The test expects hitting monOnoff to remove shield s but not sB; sB goes only when
		// monOnoffB is hit afterwards.
		foreach (GameObject piece in new[] { rope, balloon, Piece("monOnoff", "Untagged", 5), ice }) Collide(bullet, piece, Vector2.up);
		Host.Frame();
		// Destroyed Unity objects convert to false, so this OR holds only if all three were
		// destroyed.
		Assert.False(rope || balloon || shield);
		Assert.True(shieldB);
		Assert.False(ice.activeSelf);
		// The ice's hitScore of 300 is the whole score, so the other pieces add nothing.
		Assert.Equal("300", Text("getScoreLabel"));
		Collide(bullet, Piece("monOnoffB", "Untagged", 5), Vector2.up);
		Host.Frame();
		Assert.False(shieldB);
	}

	[Fact]
	public void ABombTriggerPushesTheBodiesNearAndShakesTheCamera()
	{
		Ready();
		// near lies 3 units from the bomb and far 12, so the blast is expected to reach one body
		// and not the other.
		GameObject bullet = Shoot(), bomb = Piece("bomb", "Bomb", 0), near = Piece("near", "Untagged", 3, typeof(Rigidbody2D)), far = Piece("far", "Untagged", 12, typeof(Rigidbody2D));
		bullet.SendMessage("OnTriggerEnter2D", bomb.GetComponent<Collider2D>());
		Assert.False(bomb.activeSelf);
		Assert.True(near.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Equal(Vector2.zero, far.GetComponent<Rigidbody2D>().velocity);
		Transform camera = Find("Main Camera").transform;
		Host.Run(0.1f);
		// The camera leaves its rest position (0,0,-10) within 0.1 seconds and is back there by
		// 0.6 seconds.
		Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0, 0, -10), camera.position);
	}

	[Fact]
	public void ScoresShowOnceAndDiamondsShowTheirCount()
	{
		Ready();
		GameObject monster = Find("monster"), stone = Piece("stone", "stone", 2), gem = Piece("gem", "Diamond", 3, typeof(ScoreControl));
		gem.GetComponent<ScoreControl>().isDiamond = true;
		gem.GetComponent<ScoreControl>().diamondNum = 2;
		// The same stone hits the monster twice, but only one "+1000" label may appear, because
		// the monster is gone after the first hit.
		monster.SendMessage("OnCollisionEnter2D", new Collision2D(stone.GetComponent<Collider2D>(), Vector2.up));
		monster.SendMessage("OnCollisionEnter2D", new Collision2D(stone.GetComponent<Collider2D>(), Vector2.up));
		Collide(Shoot(), gem, Vector2.up);
		Host.Frame();
		Assert.Equal(1, GameObject.FindObjectsOfType(typeof(UILabel)).Count(l => ((UILabel)l).text == "+1000"));
		Assert.True(Shown("+2"));
		// The gem shows "+2" from its diamondNum and adds nothing to the score, which stays at the
		// monster's 1000.
		Assert.Equal("1000", Text("getScoreLabel"));
		Assert.False(monster);
	}

	[Fact]
	public void ABombGoesOffOnABulletAndSetsOffItsNeighbours()
	{
		Ready();
		GameObject bomb = Piece("bomb", "Bomb", 0, typeof(BombControl), typeof(ScoreControl), typeof(Animator));
		bomb.GetComponent<ScoreControl>().hitScore = 100;
		GameObject next = Piece("next", "Bomb", 5, typeof(BombControl), typeof(Animator)), body = Piece("body", "Untagged", -3, typeof(Rigidbody2D));
		// A stone hit must not set the bomb off; only the bullet hit below does.
		Collide(bomb, Piece("stone", "stone", 1), Vector2.up);
		Assert.True(bomb);
		GameObject bullet = Shoot();
		// The monster is moved 4 units from the bomb to put it inside the blast.
		Find("monster").transform.position = new Vector2(4, 0);
		Collide(bomb, bullet, Vector2.up);
		Host.Frame();
		Assert.False(bomb || Find("monster"));
		GameObject blast = Find("sugarbom(Clone)"), points = Find("scoreObj(Clone)");
		Assert.True(blast && points);
		// The score of 1100 is the bomb's hitScore of 100 plus the monster's 1000.
		Assert.Equal("1100", Text("getScoreLabel"));
		Assert.True(body.GetComponent<Rigidbody2D>().velocity.x < 0);
		// The bomb at distance 5 starts flickering instead of exploding at once, and it is gone
		// between 1.4 and 1.5 seconds later.
		Assert.Equal("bombFlicker", next.GetComponent<Animator>().PlayingState);
		Host.Run(1.4f);
		Assert.True(next);
		// The blast and score effects are gone by 1.4 seconds, before the neighbour bomb.
		Assert.False(blast || points);
		Host.Run(0.1f);
		Assert.False(next);
	}

	[Fact]
	public void ABulletCutsTheRopeBelow()
	{
		Ready();
		// The rope hangs as a chain: top is joined to upper, upper to lower and lower to anchor.
		GameObject anchor = Piece("anchor", "Untagged", 0, typeof(Rigidbody2D)), lower = Piece("lower", "rope", 0, typeof(Rigidbody2D), typeof(HingeJoint2D));
		GameObject upper = Piece("upper", "rope", 0, typeof(Rigidbody2D), typeof(HingeJoint2D)), top = Piece("top", "rope", 0, typeof(HingeJoint2D), typeof(RopeControl));
		lower.GetComponent<HingeJoint2D>().connectedBody = anchor.GetComponent<Rigidbody2D>();
		upper.GetComponent<HingeJoint2D>().connectedBody = lower.GetComponent<Rigidbody2D>();
		top.GetComponent<HingeJoint2D>().connectedBody = upper.GetComponent<Rigidbody2D>();
		// A wood hit on the top segment must leave the rope whole; only the bullet hit below cuts
		// it.
		top.SendMessage("OnCollisionEnter2D", new Collision2D(Piece("wood", "Wood", 0).GetComponent<Collider2D>(), Vector2.up));
		Host.Frame();
		Assert.True(upper);
		top.SendMessage("OnCollisionEnter2D", new Collision2D(Shoot().GetComponent<Collider2D>(), Vector2.up));
		Host.Frame();
		// Cutting removes the joined segments below top but keeps top itself and the anchor.
		Assert.False(upper || lower);
		Assert.True(anchor && top);
	}

	[Fact]
	public void WoodBalloonsMonstersStonesAndSpinesReactToWhatHitsThem()
	{
		Ready();
		GameObject wood = Piece("wood", "Wood", 0, typeof(WoodControl)), balloon = Piece("balloon", "Ballon", 1, typeof(BallonControl), typeof(ScoreControl));
		GameObject monster = Find("monster"), other = Piece("other", "Monster", 2, typeof(MonsterControl)), spine = Piece("spine", "spine", 3, typeof(SpineControl), typeof(Rigidbody2D));
		GameObject stone = Piece("stone", "stone", 4, typeof(StoneControl)), bar = Piece("bar", "Bar", 5, typeof(BarControl), typeof(Animator)), wall = Piece("wall", "Wall", 6);
		balloon.GetComponent<ScoreControl>().hitScore = 50;
		spine.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
		Host.Frame();
		// One wall hit is not enough to break wood, burst the balloon or kill the other monster;
		// the bar only starts its "0" animation state.
		foreach (GameObject piece in new[] { wood, balloon, other, bar }) Collide(piece, wall, Vector2.up);
		Host.Frame();
		Assert.True(wood && balloon && other);
		Assert.Equal("0", bar.GetComponent<Animator>().PlayingState);
		// The second wall hit breaks the wood.
		Collide(wood, wall, Vector2.up);
		Collide(balloon, stone, Vector2.up);
		Collide(other, spine, Vector2.up);
		Collide(monster, spine, Vector2.up);
		Host.Frame();
		Assert.False(wood || balloon || other || monster);
		// The score of 1050 is the balloon's 50 plus 1000, the amount the level's monster scored
		// in the score test.
		Assert.Equal("1050", Text("getScoreLabel"));
		// The spine keeps its velocity after killing two monsters.
		Assert.Equal(new Vector2(0, -3), spine.GetComponent<Rigidbody2D>().velocity);
		GameObject last = Piece("last", "Monster", 4);
		Collide(stone, last, Vector2.up);
		Host.Frame();
		Assert.False(last);
	}

	[Fact]
	public void ARunningMonsterTurnsOncePastABound()
	{
		Ready();
		GameObject runner = Piece("runner", "Monster", 0, typeof(Rigidbody2D));
		MonsterRunControl run = runner.AddComponent<MonsterRunControl>();
		run.left = -1;
		run.right = 1;
		// At speed 5 the runner takes 0.2 seconds to go from 0 past right = 1. It turns within the
		// next 0.1 seconds and must not turn again while still past that bound. It then takes
		// about 0.4 seconds to pass left = -1, turning by 0.8 seconds.
		Host.Run(0.2f);
		Assert.Equal(5, runner.GetComponent<Rigidbody2D>().velocity.x);
		Host.Run(0.1f);
		Assert.Equal(-5, runner.GetComponent<Rigidbody2D>().velocity.x);
		Host.Run(0.3f);
		Assert.Equal(-5, runner.GetComponent<Rigidbody2D>().velocity.x);
		Host.Run(0.2f);
		Assert.Equal(5, runner.GetComponent<Rigidbody2D>().velocity.x);
	}
}
