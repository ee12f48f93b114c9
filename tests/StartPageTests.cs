/*
 * Covers the start page story, the story scene, the music switch, the help window and the back key
 * on the start page, the level select and a level. Tests load scenes, click buttons by name, press
 * Escape and advance frames. They then check the objects that exist, animator states, labels and
 * the Android calls recorded by the host. Several checks use two frames after a key press because
 * the window appears only after the second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartPageTests : GameTest
{
	/// <summary>
	/// Reads the state the named object's Animator is playing; an empty string means none.
	/// </summary>
	static string Playing(string name) { return Find(name).GetComponent<Animator>().PlayingState; }

	[Fact]
	public void FirstLaunchPlaysTheStoryUntilItsAnimationEnds()
	{
		Load("start");
		Assert.Null(Find("BtnConfig"));
		Assert.NotNull(Find("Story"));
		Assert.NotNull(Find("BtnSkip"));
		Assert.Equal("st_Start_story", Playing("StartAnime"));
		// The story is marked as played as soon as it starts, so a later launch skips it.
		Assert.Equal(1, Common.instance.GetIsPlayedStory());
		// The story ends between 0.9 and 1.1 seconds, after which the start buttons appear and the
		// animator switches to st_Start.
		Host.Run(0.9f);
		Assert.NotNull(Find("Story"));
		Host.Run(0.2f);
		Assert.NotNull(Find("BtnConfig"));
		Assert.Null(Find("Story"));
		Assert.Null(Find("BtnSkip"));
		Assert.Equal("st_Start", Playing("StartAnime"));
	}

	[Fact]
	public void SkipEndsTheStoryAndALaterLaunchShowsNone()
	{
		Load("start");
		Click("BtnSkip");
		Assert.NotNull(Find("BtnConfig"));
		Assert.Null(Find("Story"));
		Assert.Null(Find("BtnSkip"));
		Assert.Equal("st_Start", Playing("StartAnime"));
		Load("start");
		Assert.NotNull(Find("BtnConfig"));
		Assert.Equal("", Playing("StartAnime"));
	}

	[Fact]
	public void StoryControlLoadsTheStartPageWhenItsStoryEndsOrAtOnceWhenPlayed()
	{
		Host.Scene("story", () => Scenes.Make("StoryScene").AddComponent<StoryControl>().storyObject = Scenes.Add<Animator>("Story", null).gameObject);
		Load("story");
		Host.Run(0.9f);
		Assert.Equal("story", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("start", Application.loadedLevelName);
		// The story is already marked played, so the second load goes to the start page within one
		// frame.
		Load("story");
		Host.Frame();
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void MusicButtonSwitchesEverySoundAndTheChoiceIsKept()
	{
		Load("start");
		AudioSource music = Find("Main Camera").GetComponent<AudioSource>();
		Click("BtnMusic");
		Assert.Equal(0, Common.instance.GetMusicOn());
		Assert.Equal("stBtnMusicOff", Find("BtnMusic").GetComponent<UISprite>().spriteName);
		Assert.Equal(0, music.volume);
		Assert.False(Find("Main Camera").GetComponent<AudioListener>().enabled);
		Click("BtnMusic");
		Assert.Equal(1, Common.instance.GetMusicOn());
		Assert.Equal("stBtnMusic", Find("BtnMusic").GetComponent<UISprite>().spriteName);
		Assert.Equal(1, music.volume);
		Assert.True(Find("Main Camera").GetComponent<AudioListener>().enabled);
		// The music choice is stored, so a fresh load of the start page shows the off sprite.
		Common.instance.SetMusicOn(0);
		Load("start");
		Assert.Equal("stBtnMusicOff", Find("BtnMusic").GetComponent<UISprite>().spriteName);
	}

	static int ShotSounds()
	{
		Load("level_1");
		// 1.5 seconds is past the level's prepare phase, so the shot below is fired during play.
		Host.Run(1.5f);
		Fire(Vector2.zero);
		return GameObject.FindWithTag("Bullet").GetComponent<AudioSource>().Played.Count(c => c.name == "shoot");
	}

	[Fact]
	public void ALevelsShotSoundFollowsTheMusicChoiceBothWays()
	{
		Common.instance.SetMusicOn(0);
		Assert.Equal(0, ShotSounds());
		Assert.False(GameControl.isMusicOn);
		Common.instance.SetMusicOn(1);
		Assert.Equal(1, ShotSounds());
	}

	[Fact]
	public void HelpAndMoreGamesButtons()
	{
		Load("start");
		Click("BtnMore");
		Host.Frame();
		Assert.NotNull(Find("Help(Clone)"));
		GameControl.isWindowOpen = true;
		Common.instance.setInUIPress(true);
		Click("BtnClose");
		Host.Frame();
		// Closing the help window also resets the window-open and UI-press flags.
		Assert.False(Find("Help(Clone)") || GameControl.isWindowOpen || Common.instance.getInUIPress());
		Click("BtnMoreGame");
		Assert.Contains("getMoreGame", Host.AndroidCalls);
	}

	[Fact]
	public void BackKeyOnTheStartPageOpensAndClosesTheQuitWindow()
	{
		Load("start");
		Host.Key(KeyCode.Escape);
		Host.Frame();
		GameObject window = Find("pub_YesOrNoWindowNew(Clone)");
		Assert.Equal(new[] { "确定要离开游戏？", "离开", "留下来" }, window.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.False(window);
		// After one Escape closes the window, the next Escape must open it again so its "no" and
		// "yes" buttons can be tested.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Click("no");
		Host.Frame();
		Assert.Null(Find("pub_YesOrNoWindowNew(Clone)"));
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Click("yes");
		Assert.Contains("Exit", Host.AndroidCalls);
	}

	[Fact]
	public void BackKeyLeavesTheLevelSelectUnlessTheShopIsOpenWhichItCloses()
	{
		Load("LevelSelectScene");
		Click("BtnShopLife");
		Host.Frame();
		// With the shop open, Escape closes it and the scene stays; only the next Escape returns
		// to the start page.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Assert.Equal("LevelSelectScene", Application.loadedLevelName);
		Assert.Null(Find("ShopWindow(Clone)"));
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyInALevelOpensOneLeaveWindow()
	{
		Load("level_1");
		// Two Escape presses must still leave a single leave window.
		for (int i = 0; i < 2; i++)
		{
			Host.Key(KeyCode.Escape);
			Host.Frame();
		}
		GameObject[] windows = GameObject.FindObjectsOfType(typeof(YesOrNoWindowControl)).Cast<YesOrNoWindowControl>().Select(w => w.gameObject).ToArray();
		Assert.Single(windows);
		Assert.Equal("确定要离开本关吗？", windows[0].GetComponent<YesOrNoWindowControl>().infoDesc.text);
	}
}
