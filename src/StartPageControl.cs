/*
 * Runs the start screen. On first launch it plays the story animation with a skip button and marks
 * the story as played at once. It applies and toggles the stored music setting, wires the menu
 * buttons and initialises the payment and analytics SDKs. Each frame, on Android, Escape toggles a
 * quit dialog, and while the story plays, its end brings back the normal start animation through
 * the same steps as skipping.
 */
using UnityEngine;
using anysdk;

public class StartPageControl : MonoBehaviour {

	public GameObject musicBtn;

	public GameObject moreBtn;

	public GameObject startBtn;

	public GameObject configBtn;

	public GameObject moreGameBtn;



	public GameObject skipStoryBtn;

	Animator anime;

	Animator animeStart;

	public GameObject storyObject;

	public GameObject startObject;

	/// <summary>
	/// True only while the first-launch story plays; Update checks it before reading anime, which
	/// is set only in that case.
	/// </summary>
	bool isPlay = false;

	GameObject quitWindow;


	// Use this for initialization
	void Start () {

		animeStart = startObject.GetComponent<Animator>();

		if(Common.instance.GetIsPlayedStory() == 0)
		{
			configBtn.SetActive(false);
			storyObject.SetActive(true);
			anime = storyObject.GetComponent<Animator>();
			isPlay = true;
			// Marked as played as soon as the story starts, not when it ends.
			Common.instance.SetIsPlayedStory();

			animeStart.Play("st_Start_story");

			skipStoryBtn.SetActive(true);
			UIEventListener.Get(skipStoryBtn).onClick = this.SkipBtnClick;
		}

		Common.instance.GetAnnouncementData();

		// A music setting of 0 means off, and the sprite and playback are set to match.
		if(Common.instance.GetMusicOn() == 0)
		{
			UISprite spir = musicBtn.GetComponent<UISprite>();
			spir.spriteName = "stBtnMusicOff";
			Common.instance.TurnOnMusic(false);
		}

		UIEventListener.Get(musicBtn).onClick = this.MusicBtnClick;
		UIEventListener.Get(moreBtn).onClick = this.MoreBtnClick;
		UIEventListener.Get(moreGameBtn).onClick = this.MoreGameBtnClick;

		string appKey = "YOUR_ANYSDK_APP_KEY";
		string appSecret = "YOUR_ANYSDK_APP_SECRET";
		string privateKey = "YOUR_ANYSDK_PRIVATE_KEY";
		string oauthLoginServer = "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";
		AnySDK.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);

		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "移动MM");
		Umeng.Analytics.SetLogEnabled(true);

}

	void SkipBtnClick(GameObject btn)
	{

		configBtn.SetActive(true);
		storyObject.SetActive(false);
		skipStoryBtn.SetActive(false);
		isPlay = false;
		
		animeStart.Play("st_Start");
	}

	void MusicBtnClick(GameObject btn)
	{
		// Toggles between 1 and 0, keeping the stored value, the sprite and the playback in step.
		if(Common.instance.GetMusicOn() == 1)
		{
			Common.instance.SetMusicOn(0);
			UISprite spir = musicBtn.GetComponent<UISprite>();
			spir.spriteName = "stBtnMusicOff";
			Common.instance.TurnOnMusic(false);
		}else
		{
			Common.instance.SetMusicOn(1);
			UISprite spir = musicBtn.GetComponent<UISprite>();
			spir.spriteName = "stBtnMusic";
			Common.instance.TurnOnMusic(true);
		}
	}

	void MoreBtnClick(GameObject btn)
	{
			Instantiate(Resources.Load("Prefab/UI/Help"));
	}

	void MoreGameBtnClick(GameObject btn)
	{
		Common.instance.obj.Call("getMoreGame");
	}
	
	// Update is called once per frame
	void Update () {

		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{

				// A second Escape closes the open quit dialog instead of creating another one.
				if(quitWindow != null)
				{
					Destroy(quitWindow);
				}else
				{
					quitWindow = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_YesOrNoWindowNew"));
					YesOrNoWindowControl ync = quitWindow.GetComponent<YesOrNoWindowControl>();
					ync.type = 3;
					ync.InitInfo();
				}
			}
		}

		if(!isPlay)
		{
			return;
		}
		// A normalizedTime of 1 or more means the current clip on the first layer has reached its
		// end.
		if(anime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
		{
			configBtn.SetActive(true);
			storyObject.SetActive(false);
			skipStoryBtn.SetActive(false);
			isPlay = false;

			animeStart.Play("st_Start");
		}
	}
}
