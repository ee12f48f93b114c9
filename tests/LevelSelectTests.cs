/*
 * Tests the level select scene: level buttons showing stars or locks, and what clicking a level
 * does given level and world locks, lives and diamond levels. It also covers where the role marker
 * stands, where the view scrolls, and world locks opened by stars or by payment. Some tests
 * register a scene builder with Host.Scene before loading, so extra buttons or locks exist in the
 * built scene.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Buttons are named slBtn{world}_{level} with 15 levels per world: level 16 gives (15 / 15 +
	/// 1) = 2, so slBtn2_16, while level 3 gives slBtn1_3.
	/// </summary>
	static SelectLevelBtnControl LevelButton(int level) { return Find("slBtn" + ((level - 1) / 15 + 1) + "_" + level).GetComponent<SelectLevelBtnControl>(); }

	/// <summary>The level select with buttons for the given levels too, each 100 further right.</summary>
	static void LoadWith(params int[] levels)
	{
		Host.Scene("LevelSelectScene", () =>
		{
			Scenes.BuildLevelSelect();
			// Each extra button sits at x = level × 100, so level 8 is at 800.
			foreach (int level in levels) Scenes.LevelButton(Find("ScrollView"), level, new Vector2(level * 100, 0));
		});
		Load("LevelSelectScene");
		Host.Frame();
	}

	[Fact]
	public void LevelButtonsShowTheirStarsOrTheirLock()
	{
		// level_1 with 3 stars shows the perfect mark and level_3 with 2 does not, while level_2,
		// with no key, looks locked.
		PlayerPrefs.SetInt("level_1", 3);
		PlayerPrefs.SetInt("level_3", 2);
		LoadWith(3);
		SelectLevelBtnControl first = LevelButton(1), second = LevelButton(2), third = LevelButton(3);
		Assert.Equal("1", first.btnLabel.text);
		Assert.True(first.star3.activeSelf && first.btnPerfect.activeSelf);
		Assert.True(third.star2.activeSelf && !third.star3.activeSelf && !third.btnPerfect.activeSelf);
		Assert.True(second.btnLock.gameObject.activeSelf);
		Assert.False(second.btnLabel.gameObject.activeSelf || second.starContainor.activeSelf || second.btnBack.GetComponent<UISprite>().enabled);
		// A stored 0 still counts as open, so level 1 shows no lock.
		PlayerPrefs.SetInt("level_1", 0);
		Load("LevelSelectScene");
		Assert.False(LevelButton(1).btnLock.gameObject.activeSelf);
	}

	[Fact]
	public void ClickingAnOpenLevelLoadsIt()
	{
		Load("LevelSelectScene");
		Host.Frame();
		Click("slBtn1_1");
		// The click sets the level_1 lock to 1 at once, but the scene only changes between 0.5 and
		// 0.7 seconds later.
		Assert.Equal(1, Common.instance.GetLevelLock("level_1"));
		Host.Run(0.5f);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("level_1", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedLevelOrOneInAWorldNotReachedPlaysTheLock()
	{
		// level_16 is stored as open, but world 2 is not, so it plays the lock like the keyless
		// level_2 until SetWorldUnlock(2).
		PlayerPrefs.SetInt("level_16", -1);
		Host.Scene("level_16", () => { });
		LoadWith(16);
		Click("slBtn1_2");
		Click("slBtn2_16");
		Host.Run(1);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Assert.Equal("ls_Btnlock", LevelButton(2).GetComponent<Animator>().PlayingState);
		Assert.Equal("ls_Btnlock", LevelButton(16).GetComponent<Animator>().PlayingState);
		Common.instance.SetWorldUnlock(2);
		Click("slBtn2_16");
		Host.Run(1);
		Assert.Equal("level_16", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutLivesALevelOpensTheShop()
	{
		// With 0 lives, clicking the first level stays on the select scene and opens the shop with
		// the not-enough-lives label.
		Common.instance.setLife(0);
		Load("LevelSelectScene");
		Host.Frame();
		Click("slBtn1_1");
		Host.Run(1);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Assert.Equal("体力不足!", Text("Label"));
		Assert.NotNull(Find("ShopWindow(Clone)"));
	}

	[Fact]
	public void DiamondLevelsTellWhyTheyAreClosed()
	{
		PlayerPrefs.SetInt("level_3", -1);
		// level_3 is open but its diamonds were already taken, while level_4, with no key, gets
		// the hint to clear the world first.
		Common.instance.SetLevelDiamondPlayed("level_3", 1);
		LoadWith(3, 4);
		LevelButton(3).isDiamondLevel = LevelButton(4).isDiamondLevel = true;
		Click("slBtn1_3");
		Assert.Equal("钻石已被挖空。", Text("Label"));
		Click("slBtn1_4");
		Host.Run(1);
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Assert.True(Shown("通关本幕，可开启钻石奖励关。"));
	}

	[Fact]
	public void MenuButtonsShowTheStarsOfTheLevelTheyAreNamedAfterAndLoadIt()
	{
		PlayerPrefs.SetInt("level_2", 2);
		Host.Scene("level_2", () => { });
		Host.Scene("menu", () =>
		{
			// The button's object name, level_2, is what ties it to the level_2 stars and scene.
			LevelSelectBtnControl stars = Scenes.Add<LevelSelectBtnControl>("level_2", null);
			stars.star1 = Scenes.Make("s1", stars.gameObject);
			stars.star2 = Scenes.Make("s2", stars.gameObject);
			stars.star3 = Scenes.Make("s3", stars.gameObject);
			stars.gameObject.AddComponent<BtnSelectLevel>().button = stars.gameObject;
		});
		Load("menu");
		LevelSelectBtnControl button = Find("level_2").GetComponent<LevelSelectBtnControl>();
		Assert.True(button.star2.activeSelf && !button.star3.activeSelf);
		Click("level_2");
		Assert.Equal(1, Common.instance.GetLevelLock("level_2"));
		Host.Run(0.7f);
		Assert.Equal("level_2", Application.loadedLevelName);
	}

	[Fact]
	public void RoleWalksToANewlyOpenedLevelAndTheViewScrollsToTheCurrentWorld()
	{
		PlayerPrefs.SetInt("level_2", -1);
		// level_2 is newly opened with an unlock effect: the role starts on level 1, the light
		// circle marks level 2, and loading clears the effect.
		Common.instance.SetLevelUnlockEffect("level_2", 1);
		Common.instance.SetCurWorld(2);
		Common.instance.SetCurLevel(7);
		Load("LevelSelectScene");
		Transform role = Find("Role").transform;
		UIScrollView view = Find("ScrollView").GetComponent<UIScrollView>();
		// The current world 2 and level 7 put the view at y 22.5.
		Assert.Equal(22.5f, view.transform.localPosition.y);
		Assert.Equal(LevelButton(1).transform.position, role.position);
		Assert.Equal(LevelButton(2).transform.position, Find("LightCircle").transform.position);
		Assert.Equal(0, Common.instance.GetLevelUnlockEffect("level_2"));
		Host.Run(1.52f);
		// After the walk the role stands on level 2 at the same (0.012, 0.06) offset used for the
		// furthest level; the view stays disabled until 0.1 seconds later.
		Assert.Equal(LevelButton(2).transform.position + new Vector3(0.012f, 0.06f, 0), role.position);
		Assert.False(view.enabled);
		Host.Run(0.1f);
		Assert.True(view.enabled);
	}

	[Fact]
	public void RoleStandsOnTheFurthestLevelAndTheViewMovesThere()
	{
		PlayerPrefs.SetInt("level_8", -1);
		LoadWith(3, 4, 5, 6, 7, 8);
		Vector3 button = LevelButton(8).transform.position;
		Assert.Equal(button + new Vector3(0.012f, 0.06f, 0), Find("Role").transform.position);
		Assert.Equal(button, Find("LightCircle").transform.position);
		// Moving the view to -800 and the clip offset to +800 brings level 8's button at x 800
		// into view.
		Assert.Equal(-800, Find("ScrollView").transform.localPosition.x);
		Assert.Equal(800, Find("ScrollView").GetComponent<UIPanel>().clipOffset.x);
	}

	[Fact]
	public void AWorldLockCountsTheStarsAndGoesWhenThereAreEnoughOrItIsBought()
	{
		for (int level = 1; level <= 4; level++) PlayerPrefs.SetInt("level_" + level, 3);
		Load("LevelSelectScene");
		Host.Frame();
		// Four levels at 3 stars give 12 of 45, the 15 levels of a world × 3.
		Assert.Equal("12/45", Text("starLabel"));
		Click("lockItem");
		Assert.Equal("星星数量不足，全三星可解锁。", Text("Label"));
		Click("unlockBtn");
		Assert.Equal(Find("Panel").transform, Find("UnlockPanel(Clone)").transform.parent);
		Assert.Equal(2, Common.instance.GetBuyWorldId());
		// All 15 levels at 3 stars remove the lock, and so does SetWorldUnlock(2) with no stars at
		// all.
		for (int level = 5; level <= 15; level++) PlayerPrefs.SetInt("level_" + level, 3);
		Load("LevelSelectScene");
		Host.Frame();
		Assert.Null(Find("worldlock2"));
		PlayerPrefs.DeleteAll();
		Common.instance.SetWorldUnlock(2);
		Load("LevelSelectScene");
		Host.Frame();
		Assert.Null(Find("worldlock2"));
	}

	[Theory]
	[InlineData("BtnUnlockWorld", false)]
	[InlineData("BtnUnlockAll", true)]
	public void BuyingAWorldUnlocksItOnlyWhenPaid(string button, bool all)
	{
		// Adds a lock for world 3 so BtnUnlockAll can be seen opening it too.
		Host.Scene("LevelSelectScene", () => { Scenes.BuildLevelSelect(); Scenes.WorldLock(Find("Panel"), 3); });
		Load("LevelSelectScene");
		Host.Frame();
		Click("unlockBtn");
		Host.Frame();
		Click(button);
		Host.Run(0.1f);
		// Without a PayResult the BuyItem request goes out but world 2 stays locked, and BtnClose
		// closes the panel.
		Assert.Contains("BuyItem", Host.AndroidCalls);
		Assert.Equal(0, Common.instance.GetWorldUnlock(2));
		Click("BtnClose");
		Host.Frame();
		Assert.Null(Find("UnlockPanel(Clone)"));
		Click("unlockBtn");
		Host.Frame();
		// A paid result closes the panel and opens world 2, and world 3 only with BtnUnlockAll;
		// the lock animates, the cloud leaves after 0.5 seconds and the lock is gone a second
		// later.
		Host.PayResult = 1;
		Click(button);
		Host.Run(0.1f);
		Assert.Null(Find("UnlockPanel(Clone)"));
		Assert.Equal(1, Common.instance.GetWorldUnlock(2));
		Assert.Equal(all ? 1 : 0, Common.instance.GetWorldUnlock(3));
		Assert.Equal("ls_worldUnlock", Find("worldlock2").GetComponent<WorldLockControl>().lockItem.GetComponent<Animator>().PlayingState);
		Host.Run(0.5f);
		Assert.Equal("ls_Cloudout", Find("cloud").GetComponent<Animator>().PlayingState);
		Host.Run(1);
		Assert.Null(Find("worldlock2"));
	}
}
