/*
 * Checks the analytics session lifecycle, the sample analytics buttons, a viewport camera and the
 * save-reset component. Each test either loads a built-in scene or registers a small one with
 * `Host.Scene` and then loads it. It then compares the recorded `Umeng.Analytics.Calls`, the
 * camera values or `PlayerPrefs`.
 */
using anysdk;
using UnityEngine;
using Xunit;

public class SessionTests : GameTest
{
	[Fact]
	public void TheAnalyticsSessionStartsOnTheStartPageAndFollowsTheApplication()
	{
		// Existing UmengManager objects are destroyed first so the start page creates a fresh one
		// and records its start calls.
		foreach (Object kept in Object.FindObjectsOfType(typeof(UmengManager))) Object.Destroy(((Component)kept).gameObject);
		Load("start");
		Assert.Equal(new[] { "Start YOUR_UMENG_APP_KEY 移动MM", "SetLogEnabled True", "onResume YOUR_UMENG_APP_KEY 移动MM" }, Umeng.Analytics.Calls);
		Assert.Equal("YOUR_ANYSDK_APP_KEY", AnySDK.getInstance().AppKey);
		Assert.Empty(Host.AndroidCalls);
		Load("LevelSelectScene");
		// The calls are cleared after the scene change so that only the pause, resume and quit
		// calls are compared.
		Umeng.Analytics.Calls.Clear();
		Host.Pause(true);
		Host.Pause(false);
		Host.Quit();
		Assert.Equal(new[] { "onPause", "onResume YOUR_UMENG_APP_KEY 移动MM", "onKillProcess" }, Umeng.Analytics.Calls);
	}

	[Fact]
	public void TheExamplesButtonsReportTheLevelStartAndFinish()
	{
		Host.Scene("example", () => Scenes.Make("Example").AddComponent<Example>());
		Load("example");
		foreach (float y in new[] { 450f, 250f })
		{
			// The two presses hit the sample's level-start button and then its level-finish
			// button, each pressed and released over separate frames.
			Host.Press(new Vector2(400, y));
			Host.Frame();
			Host.Release(new Vector2(400, y));
			Host.Frame();
		}
		Assert.Equal(new[] { "Start YOUR_APP_KEY App Store", "SetLogEnabled True", "StartLevel your level name", "FinishLevel your level name" }, Umeng.Analytics.Calls);
	}

	[Fact]
	public void TheViewportCameraFitsBetweenItsMarkersAsTheMainCameraSeesThem()
	{
		Host.Scene("view", () =>
		{
			GameObject main = Scenes.Make("Main Camera");
			main.tag = "MainCamera";
			main.AddComponent<Camera>();
			GameObject view = Scenes.Make("view");
			view.AddComponent<Camera>();
			UIViewport viewport = view.AddComponent<UIViewport>();
			viewport.fullSize = 3;
			viewport.topLeft = Scenes.Make("topLeft").transform;
			viewport.topLeft.position = main.GetComponent<Camera>().ScreenToWorldPoint(new Vector2(100, 500));
			viewport.bottomRight = Scenes.Make("bottomRight").transform;
			viewport.bottomRight.position = main.GetComponent<Camera>().ScreenToWorldPoint(new Vector2(300, 200));
		});
		Load("view");
		Camera camera = Find("view").GetComponent<Camera>();
		// The expected rect implies an 800×600 screen. The markers span x 100 to 300 and y 200 to
		// 500, which gives x 100/800 = 0.125, width 200/800 = 0.25, y 200/600 = 1/3 and height
		// 300/600 = 0.5. The orthographic size is fullSize 3 times that height.
		Assert.Equal(0.125f, camera.rect.x, 4);
		Assert.Equal(1 / 3f, camera.rect.y, 4);
		Assert.Equal(0.25f, camera.rect.width, 4);
		Assert.Equal(0.5f, camera.rect.height, 4);
		Assert.Equal(1.5f, camera.orthographicSize, 4);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(0, 7)]
	public void TheSaveResetDeletesEverySavedValueWhenSet(int delete, int left)
	{
		PlayerPrefs.SetInt("diamond", 7);
		// With delete set to 1 the saved diamond count is wiped to 0; with 0 it stays at 7.
		Host.Scene("reset", () => Scenes.Make("reset").AddComponent<DeleteSaveControl>().delete = delete);
		Load("reset");
		Assert.Equal(left, PlayerPrefs.GetInt("diamond"));
	}
}
