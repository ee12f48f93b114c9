/*
 * Tests what happens when a level ends or is left: scoring and stars after a win, losing when
 * bullets run out or the score is too low, lives spent by the retry and leave windows, result
 * board buttons, the throw item, bullet purchases and the unlock board. Most tests start from
 * level_1 after 1.5 seconds, when the first bullet is ready. From there they fire at points, send
 * collision messages and click objects by name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
	/// <summary>
	/// change runs on the GameControl while the scene is built, before its first frame, and the 1.5
	/// seconds match Ready so a bullet is loaded.
	/// </summary>
	static void LoadAs(Action<GameControl> change)
	{
		LoadLevel("level_1", change);
		Host.Run(1.5f);
	}

	/// <summary>
	/// Joins the names of every clip played by audio sources under the clone, in source order and
	/// then play order; the tests only look at the last name.
	/// </summary>
	static string Played(string clone) { return string.Join(",", Find(clone).GetComponentsInChildren<AudioSource>().SelectMany(a => a.Played).Select(c => c.name)); }

	/// <summary>The only bullet hits a wall: none is left.</summary>
	static void RunOutOfBullets()
	{
		LoadAs(g => g.bulletCount = 1);
		// The wall sits at x 6 and the normal (-1, 0) points back toward the shooter; the 2.1
		// seconds let the spent shot play out.
		Collide(Shoot(), Piece("wall", "Wall", 6), new Vector2(-1, 0));
		Host.Run(2.1f);
	}

	[Fact]
	public void ResultsCountTheBulletsLeftAndKeepTheBestStars()
	{
		// Stored stars of 3 for level_1 and 1 for level_2 must survive a two-star finish, which
		// the last assertions check.
		PlayerPrefs.SetInt("level_1", 3);
		PlayerPrefs.SetInt("level_2", 1);
		// With star3Score at 5000, the final 2000 is short of three stars, so the board plays
		// winBoard_2star.
		LoadAs(g => { g.star3Score = 5000; g.UnlockLevelName = "level_9"; });
		Collide(Shoot(), Find("monster"), Vector2.up);
		Host.Frame();
		Renderer particle = Find("ParticleDieOrange(Clone)").GetComponent<Renderer>();
		Assert.Equal("Effect", particle.sortingLayerName);
		Assert.Equal(10, particle.sortingOrder);
		Assert.Equal(Find("Panel").transform, Find("starParticle(Clone)").transform.parent);
		LevelScoreProcessControl bar = Find("levelProcessBar").GetComponent<LevelScoreProcessControl>();
		// Right after the hit the score is 1000, which only reaches the first star; the second
		// star starts once the leftover bullets raise the score.
		Assert.Equal("scoreBarStar", bar.star1.GetComponent<Animator>().PlayingState);
		Assert.Equal("", bar.star2.GetComponent<Animator>().PlayingState);
		Host.Run(0.8f);
		Assert.Equal("1500", Text("getScoreLabel"));
		Assert.True(Shown("+500"));
		// The last bullet icon plays bulletImg while it is counted as +500, which takes 1000 to
		// 1500 and later to 2000.
		Assert.Equal("bulletImg", GameObject.FindObjectsOfType(typeof(BulletIconControl)).Cast<Component>().Last().GetComponent<Animator>().PlayingState);
		Assert.Equal("scoreBarStar", bar.star2.GetComponent<Animator>().PlayingState);
		Host.Run(1.2f);
		Assert.NotNull(Find("levelClear(Clone)"));
		Host.Run(3);
		Assert.Equal("winBoard_2star", Find("LevelClearLayerNew(Clone)").GetComponent<Animator>().PlayingState);
		Assert.Equal("winSound", Played("LevelClearLayerNew(Clone)").Split(',').Last());
		Assert.Equal("第1关", Text("LevelName"));
		Assert.Equal("2000", Text("Score"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_2"));
		// level_2 keeps its 1 and gets no unlock effect, while the UnlockLevelName level_9 is set
		// to -1.
		Assert.Equal(0, Common.instance.GetLevelUnlockEffect("level_2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("level_9"));
		Assert.Contains("FinishLevel level_1", Umeng.Analytics.Calls);
	}

	[Fact]
	public void OutOfBulletsWithAMonsterLeftOffersABulletThenLoses()
	{
		RunOutOfBullets();
		// With a monster left and no bullet, the EnsureWindow offers a bullet first; closing it
		// turns the offer into a loss that costs one of the 5 lives.
		Assert.NotNull(Find("EnsureWindow(Clone)"));
		Host.Frame();
		Click("BtnClose");
		Host.Frame();
		Assert.Null(Find("EnsureWindow(Clone)"));
		Assert.NotNull(Find("levelLose(Clone)"));
		Host.Run(2.2f);
		Assert.Equal("loseSound", Played("LoseBoard(Clone)").Split(',').Last());
		Assert.Equal(4, Common.instance.getLife());
		Assert.Contains("FailLevel level_1", Umeng.Analytics.Calls);
	}

	[Fact]
	public void AScoreUnderTheFirstStarLosesWithoutALifeWhenLifeIsInfinite()
	{
		Common.instance.SetIsInfiniteLife(1);
		LoadAs(g => g.star1Score = 5000);
		Collide(Shoot(), Find("monster"), Vector2.up);
		Host.Run(5);
		Assert.NotNull(Find("EnsureWindow(Clone)"));
		Assert.NotNull(Find("LoseBoard(Clone)"));
		Assert.Equal(5, Common.instance.getLife());
		Assert.Equal(0, PlayerPrefs.GetInt("level_1"));
		Assert.Contains("FailLevel level_1", Umeng.Analytics.Calls);
	}

	[Fact]
	public void ADiamondLevelBanksItsDiamondsAndItsHomeButtonResetsIt()
	{
		LoadAs(g =>
		{
			g.isDiamondLevel = true;
			// The monster is made a diamond carrier inside change so it holds 3 diamonds before
			// play starts.
			Find("monster").GetComponent<ScoreControl>().isDiamond = true;
			Find("monster").GetComponent<ScoreControl>().diamondNum = 3;
		});
		PlayerPrefs.SetInt("level_1", 2);
		Collide(Shoot(), Find("monster"), Vector2.up);
		Host.Run(2.3f);
		Assert.Equal("3", Text("LabelNum"));
		Assert.Equal(3, Common.instance.getDiamond());
		Assert.Equal(1, Common.instance.GetLevelDiamondPlayed("level_1"));
		Host.Frame();
		Click("BtnDiamondHome");
		// BtnDiamondHome resets level_1 from 2 to LevelState.Normal; the -5 default tells a
		// missing key apart from a written one.
		Assert.Equal(defines.LevelState.Normal, PlayerPrefs.GetInt("level_1", -5));
		Host.Run(0.7f);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheRetryWindowSpendsALifeAndReloadsOnlyWithLifeLeft()
	{
		Ready();
		// Two replay clicks and a home click still leave a single YesOrNoWindow, which the next
		// assertion counts.
		Click("BtnReplay");
		Click("BtnReplay");
		Click("BtnHome");
		Host.Frame();
		Assert.Single(GameObject.FindObjectsOfType(typeof(YesOrNoWindowControl)));
		// With 0 lives and finite life, yes shows the not-enough-lives message and keeps the
		// window; infinite life then lets it close.
		Common.instance.setLife(0);
		Click("yes");
		Host.Frame();
		Assert.True(Shown("体力不足!"));
		Assert.NotNull(Find("pub_ReplayWindow(Clone)"));
		Common.instance.SetIsInfiniteLife(1);
		Click("yes");
		Host.Frame();
		Assert.Null(Find("pub_ReplayWindow(Clone)"));
		Common.instance.setLife(2);
		// Lives start at 2: the finite pass spends one, 2 to 1, and the infinite pass keeps 1, so
		// both passes expect 1.
		foreach (int infinite in new[] { 0, 1 })
		{
			Common.instance.SetIsInfiniteLife(infinite);
			Host.Run(1.5f);
			Click("BtnReplay");
			Host.Frame();
			Click("yes");
			Host.Frame();
			Assert.Equal(1, Common.instance.getLife());
			Assert.Null(Find("pub_ReplayWindow(Clone)"));
		}
	}

	[Fact]
	public void TheLeaveWindowClosesOnNoAndLeavesForALifeOnYes()
	{
		Ready();
		Click("BtnHome");
		Host.Frame();
		Click("no");
		Host.Frame();
		Assert.Null(Find("pub_YesOrNoWindow(Clone)"));
		Click("BtnHome");
		Host.Frame();
		Click("yes");
		Host.Frame();
		Assert.Equal(4, Common.instance.getLife());
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Ready();
		// Once the game status is GameEnd, neither home nor replay opens a window.
		Common.instance.SetGameStatus(defines.MainGameStatus.GameEnd);
		Click("BtnHome");
		Click("BtnReplay");
		Assert.Empty(GameObject.FindObjectsOfType(typeof(YesOrNoWindowControl)));
	}

	/// <summary>
	/// Only EndReplayBtn costs a life, 5 to 4, unless life is infinite as in the last case; only
	/// NextBtn sets the level_2 lock to 1.
	/// </summary>
	[Theory]
	[InlineData(Scenes.EndReplayBtn, "level_1", 4)]
	[InlineData(Scenes.EndLoseReplayBtn, "level_1", 5)]
	[InlineData(Scenes.EndHome, "LevelSelectScene", 5)]
	[InlineData(Scenes.NextBtn, "LevelSelectScene", 5)]
	[InlineData(Scenes.EndReplayBtn, "level_1", 5, 1)]
	public void ResultBoardButtons(int type, string scene, int lives, int infinite = 0)
	{
		Ready();
		Common.instance.SetIsInfiniteLife(infinite);
		Scenes.Button("end", Find("Panel"), type);
		Host.Frame();
		Click("end");
		Host.Run(0.7f);
		Assert.Equal(scene, Application.loadedLevelName);
		// The test button belonged to level_1's panel, so it is gone once the new scene loads.
		Assert.Null(Find("end"));
		Assert.Equal(lives, Common.instance.getLife());
		Assert.Equal(type == Scenes.NextBtn ? 1 : 0, Common.instance.GetLevelLock("level_2"));
	}

	[Fact]
	public void TheAddBulletButtonOffersABullet()
	{
		Ready();
		Scenes.Button("add", Find("Panel"), 6);
		Host.Frame();
		Click("add");
		Host.Frame();
		Assert.NotNull(Find("EnsureWindow(Clone)"));
	}

	[Fact]
	public void TheThrowItemTakesTheBulletsPlaceAndIsSpentWhenFired()
	{
		// With 2 items, the first click swaps in the 40-wide item sprite, the second swaps back to
		// the 32-wide bullet, and the third arms it again for the shot.
		Common.instance.SetItemCount(2);
		Ready();
		BulletControl bullet = GameObject.FindWithTag("Bullet").GetComponent<BulletControl>();
		Click("BtnItem1");
		Assert.Equal(40, bullet.GetComponent<SpriteRenderer>().sprite.texture.width);
		Assert.NotNull(Find("ItemTip(Clone)"));
		Assert.NotNull(Find("UseItem"));
		Click("BtnItem1");
		Host.Frame();
		Assert.Equal(32, bullet.GetComponent<SpriteRenderer>().sprite.texture.width);
		Assert.Null(Find("UseItem"));
		Click("BtnItem1");
		Host.Run(1);
		Assert.Equal(defines.MainGameStatus.GamePlay, Common.instance.GetGameStatus());
		Vector2 v = Shoot().GetComponent<Rigidbody2D>().velocity;
		// Firing spends one item, 2 to 1, and the bullet then passes the bar: the collision is
		// ignored and its velocity stays what it was at launch.
		Assert.Equal(1, Common.instance.GetItemCount());
		Assert.Equal(3, GameObject.FindObjectsOfType(typeof(BulletIconControl)).Length);
		Assert.Null(Find("UseItem"));
		GameObject wall = Piece("bar", "Bar", 2);
		Collide(bullet.gameObject, wall, new Vector2(-1, 0));
		Assert.True(Physics2D.GetIgnoreCollision(wall.GetComponent<Collider2D>(), bullet.GetComponent<Collider2D>()));
		Assert.Equal(v, bullet.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void WithoutThrowItemsTenDiamondsBuyThree()
	{
		Ready();
		// 19 diamonds pay for one buy of 10, leaving 9; the second buy fails, so both the success
		// and the not-enough-diamonds messages show.
		Common.instance.setDiamond(19);
		for (int i = 0; i < 2; i++)
		{
			Click("BtnItem1");
			Host.Frame();
			Assert.True(GameControl.isWindowOpen);
			Click("BtnBuy");
			Host.Frame();
			Assert.False(GameControl.isWindowOpen);
			Assert.Null(Find("pub_EnsureWindow(Clone)"));
			// Resetting the count to 0 makes the next item click open the buy window again instead
			// of arming an item.
			Common.instance.SetItemCount(0);
		}
		Assert.True(Shown("购买成功，穿透弹+3个。") && Shown("钻石数量不足。"));
		Assert.Equal(9, Common.instance.getDiamond());
		for (int i = 0; i < 2; i++)
		{
			Click("BtnClose");
			Host.Frame();
		}
		Assert.Null(Find("pub_InfoWindow(Clone)"));
		Click("BtnItem1");
		Host.Frame();
		// While the buy window is open, a press on the monster leaves the bullet still.
		Fire(Find("monster").transform.position);
		Assert.Equal(Vector2.zero, GameObject.FindWithTag("Bullet").GetComponent<Rigidbody2D>().velocity);
		Click("BtnClose");
		Host.Frame();
		Assert.False(Find("pub_EnsureWindow(Clone)") || GameControl.isWindowOpen);
		Assert.Equal(0, Common.instance.GetItemCount());
		Assert.Equal(9, Common.instance.getDiamond());
		// After the window closes with no item bought, nothing is spent and a normal shot flies
		// right.
		Assert.True(Shoot().GetComponent<Rigidbody2D>().velocity.x > 0);
	}

	[Fact]
	public void ABulletBoughtAfterTheLastReopensPlay()
	{
		RunOutOfBullets();
		// 10 diamonds buy the extra bullet and leave 0; exactly one bullet icon is then idle.
		Common.instance.setDiamond(10);
		Host.Frame();
		Click("BtnBuyBullet");
		Host.Frame();
		Assert.Null(Find("EnsureWindow(Clone)"));
		Assert.Equal(0, Common.instance.getDiamond());
		Assert.Single(GameObject.FindObjectsOfType(typeof(BulletIconControl)).Cast<Component>(), c => c.GetComponent<Animator>().PlayingState == "");
		Host.Run(0.2f);
		Assert.Equal(defines.MainGameStatus.GamePlay, Common.instance.GetGameStatus());
		Assert.NotNull(GameObject.FindWithTag("Bullet"));
	}

	[Fact]
	public void TheUnlockBoardSpendsALifeALockUntilTheLevelOpens()
	{
		// A fixed seed makes the random parts of the board repeat from run to run.
		UnityEngine.Random.seed = 3;
		Ready();
		Find("Main Camera").SendMessage("openUnlockBoard");
		Host.Frame();
		UnlockBtnControl[] locks = GameObject.FindObjectsOfType(typeof(UnlockBtnControl)).Cast<UnlockBtnControl>().ToArray();
		// Six locks lie in a 3 by 2 grid with 105 between them: x at -108, -3 and 102, and y at 29
		// and -76.
		Assert.Equal(new[] { "(-108.0, 29.0)", "(-3.0, 29.0)", "(102.0, 29.0)", "(-108.0, -76.0)", "(-3.0, -76.0)", "(102.0, -76.0)" }, locks.Select(l => ((Vector2)l.transform.localPosition).ToString()));
		Assert.Equal(0.8f, locks[0].transform.localScale.x);
		Assert.True(Common.instance.getUnlockBoard());
		Common.instance.setLife(0);
		// With 0 lives a tap opens the shop and plays no lock animation.
		locks[0].gameObject.SendMessage("OnClick");
		Assert.NotNull(Find("ShopWindow(Clone)"));
		Assert.Equal("", locks[0].GetComponent<Animator>().PlayingState);
		Common.instance.setLife(6);
		Common.instance.SetLevelLock("level_1", 1);
		int taps = 0;
		// Each tap spends one of 6 lives until the board closes, so between 1 and 6 taps are
		// allowed; lives end at 6 minus taps, and at most one diamond is gained per tap.
		while (Find("UnLockLevelBoard(Clone)"))
		{
			locks[taps].gameObject.SendMessage("OnClick");
			Assert.Contains(locks[taps++].GetComponent<Animator>().PlayingState, new[] { "lock_L", "lock_C", "lock_R" });
			Assert.Equal(Find("Panel").transform, Find("useLife(Clone)").transform.parent);
			Host.Frame();
		}
		Assert.InRange(taps, 1, 6);
		Assert.Equal(6 - taps, Common.instance.getLife());
		Assert.InRange(Common.instance.getDiamond(), 0, taps);
		Assert.Equal(0, Common.instance.GetLevelLock("level_1"));
		Assert.NotNull(Find("unlockEffects(Clone)"));
		// After 1.1 seconds the board flag is cleared and the unlock and life effects are gone.
		Host.Run(1.1f);
		Assert.False(Common.instance.getUnlockBoard());
		Assert.False(Find("unlockEffects(Clone)") || Find("useLife(Clone)"));
	}
}
