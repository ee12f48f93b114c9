/*
 * Tests the life timer, the currency labels and the shop window with its diamond, RMB-payment and
 * video-ad items. `Return` simulates the game coming back into focus after time away, and
 * `OpenShop` opens the shop from the level select. The results are checked through the labels,
 * `Common.instance`, `GameTimer.instance` and the Android and analytics calls recorded by the
 * host.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	static void OpenShop()
	{
		Load("LevelSelectScene");
		Click("BtnShopLife");
		Host.Frame();
	}

	/// <summary>The timer after the game was away for the given seconds with the given seconds left.</summary>
	static void Return(int lives, int secondsAway, int secondsLeft)
	{
		Common.instance.setLife(lives);
		// The timestamp is saved as the current time minus the seconds away; the focus event then
		// credits that time against the lives and the timer.
		PlayerPrefs.SetString("TimeStamp", DateTime.Now.AddSeconds(-secondsAway).ToString());
		Common.instance.SetTimeLife(secondsLeft);
		Host.Focus(true);
	}

	[Fact]
	public void BelowTheLimitALifeComesBackEvery300Seconds()
	{
		Load("LevelSelectScene");
		Return(4, 0, 300);
		Host.Frame(1);
		Host.Frame(1);
		// Two one-second frames leave 4:59, one second off the 300 set.
		Assert.Equal("4:59", Text("LifeTimerLabel"));
		for (int i = 0; i < 294; i++) Host.Frame(1);
		// After 294 more seconds the timer shows 0:05 (299 - 294).
		Assert.Equal("0:05", Text("LifeTimerLabel"));
		Assert.Equal("4/5", Text("LifeLabel"));
		for (int i = 0; i < 8; i++) Host.Frame(1);
		Assert.Equal(5, Common.instance.getLife());
		// Once the limit of 5 is reached, the timer shows a full 5:00.
		Assert.Equal("5:00", Text("LifeTimerLabel"));
	}

	[Fact]
	public void TheTimeAwayIsCreditedUpToTheLimit()
	{
		Load("LevelSelectScene");
		Return(0, 700, 300);
		// 700 seconds away with 300 left is 300 for the first life, 300 for the second and 100
		// more, leaving 2 lives and 200 seconds.
		Assert.Equal(2, Common.instance.getLife());
		Assert.Equal(200, GameTimer.instance.getLifeTime());
		// A second focus with the same timestamp must not credit the time again.
		Host.Focus(true);
		Assert.Equal(2, Common.instance.getLife());
		Return(4, 700, 300);
		// From 4 lives the same 700 seconds is capped at the limit of 5.
		Assert.Equal(5, Common.instance.getLife());
	}

	[Fact]
	public void CurrencyLabelsShowLivesDiamondsAndInfiniteLife()
	{
		Common.instance.setDiamond(42);
		Load("LevelSelectScene");
		Host.Frame();
		Assert.Equal("5/5", Text("LifeLabel"));
		Assert.Equal("42", Text("DiamondLabel"));
		Common.instance.SetIsInfiniteLife(defines.IsInfiniteState.IsInfinite);
		Host.Frame();
		Assert.Equal("MAX", Text("LifeLabel"));
		Assert.Null(Find("LifeTimerLabel"));
	}

	[Fact]
	public void TheShopOpensOnceUntilClosedAndOnTheDiamondTabFromTheDiamondButton()
	{
		OpenShop();
		Click("BtnShopLife");
		Click("BtnShopDiamond");
		Host.Frame();
		// Clicking the shop buttons again while the shop is open must not create a second window.
		Assert.Single(GameObject.FindObjectsOfType(typeof(ShopUIControl)));
		Click("close");
		Host.Frame();
		Assert.Null(Find("ShopWindow(Clone)"));
		Click("BtnShopDiamond");
		Assert.False(Get<UIToggle>("tab1").value);
		Assert.True(Get<UIToggle>("tab2").value);
	}

	[Fact]
	public void AnItemBoughtWithDiamondsGivesItsProduct()
	{
		Common.instance.setDiamond(25);
		OpenShop();
		ShopItemControl item = Get<ShopItemControl>("lifeItem");
		item.raiseLifeLimitCount = 2;
		item.isInfiniteLife = true;
		Click("lifeItem");
		// The item costs 10 diamonds (25 to 15) and raises the life limit from 5 by its
		// raiseLifeLimitCount of 2.
		Assert.Equal(15, Common.instance.getDiamond());
		Assert.Equal(10, Common.instance.getLife());
		Assert.Equal(7, Common.instance.GetLifeMaxCount());
		Assert.Equal(1, Common.instance.GetIsInfiniteLife());
		Assert.Equal("购买成功", Text("Label"));
		Host.Frame();
		Click("lifeItem");
		// With infinite life already owned, a second purchase is refused and charges nothing.
		Assert.True(Shown("您已拥有无限体力，无需购买。"));
		Assert.Equal(15, Common.instance.getDiamond());
	}

	[Fact]
	public void WithoutEnoughDiamondsTheShopTurnsToTheDiamondTab()
	{
		Common.instance.setDiamond(9);
		OpenShop();
		Click("lifeItem");
		// 9 diamonds are below the item's cost of 10, so nothing changes and the diamond tab is
		// selected.
		Assert.Equal("钻石数量不足。", Text("Label"));
		Assert.Equal(9, Common.instance.getDiamond());
		Assert.Equal(5, Common.instance.getLife());
		Assert.True(Get<UIToggle>("tab2").value);
	}

	[Fact]
	public void AnRmbItemIsBilledAndGivesDiamondsOnlyWhenPaid()
	{
		OpenShop();
		Click("diamondItem");
		Host.Run(0.1f);
		Assert.Contains("Pay 6 移动 60", Umeng.Analytics.Calls);
		Assert.Contains("BuyItem", Host.AndroidCalls);
		// Without a successful pay result no diamonds are given; setting PayResult to 1 makes the
		// second purchase credit 60.
		Assert.Equal(0, Common.instance.getDiamond());
		Host.PayResult = 1;
		Click("diamondItem");
		Host.Run(0.1f);
		Assert.Equal(60, Common.instance.getDiamond());
	}

	[Fact]
	public void TheVideoAdItemAsksForAnAdThenShowsItForLives()
	{
		OpenShop();
		GameObject icon = Get<ShopItemControl>("adItem").adIcon;
		// An empty ad reply hides the ad icon; the first click requests an ad and brings the icon
		// back, and the second click shows the video.
		Common.instance.RequestVideoAdBack("");
		Host.Frame();
		Assert.False(icon.activeSelf);
		Host.AndroidCalls.Clear();
		Click("adItem");
		Host.Run(0.1f);
		Assert.True(icon.activeSelf);
		Click("adItem");
		Host.Run(0.1f);
		Assert.Equal(new[] { "RequestVideoAd", "ShowVideo" }, Host.AndroidCalls.FindAll(c => c.Contains("Video")));
		Assert.InRange(Common.instance.getLife(), 6, 8);
		int lives = Common.instance.getLife();
		// The life reward is given once, so the count stays the same after more time passes.
		Host.Run(0.1f);
		Assert.Equal(lives, Common.instance.getLife());
	}

	[Fact]
	public void TheUnityAdsButtonShowsAReadyAdAndLogsTheResult()
	{
		Load("LevelSelectScene");
		Host.Frame();
		Click("BtnUnityAds");
		Assert.Contains("log: Finished", Host.Logs);
	}
}
