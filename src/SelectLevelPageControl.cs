/*
 * Sets up the level-select page. It applies the music setting, marks the shop as closed, shows or
 * hides the announcement button with its remaining days, and on Android requests a video ad
 * through the current activity when none is ready. Each frame it mirrors the ad-ready flag onto an
 * icon, and on Android the Escape key returns to the start scene unless the shop is open.
 */
using UnityEngine;
using System;
using anysdk;

public class SelectLevelPageControl : MonoBehaviour {
	
	AndroidJavaClass clas;
	AndroidJavaObject obj;

	public GameObject hasAdIcon;

	public GameObject announcementBtn;

	public UILabel remainDaysLabel;

	/// <summary>
	/// Horizontal scroll offsets for each world, indexed by world number minus one.
	/// </summary>
	float[] worldOffset = new float[]{0,-1215,-2311,-3440,-4531};

	public UIScrollView scoreView;
	public UIPanel scorePanel;

	// Use this for initialization
	void Start () {

			if(Common.instance.GetMusicOn() == 0)
			{
				Common.instance.TurnOnMusic(false);
			}
			Common.instance.setShopOpen(false);

		if(announcementBtn != null)
		{
			int endSec = 0;
			int remainDays = 0;
			
			if(Common.instance.announcementData.EndTime != 0)
			{
				
				DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
				
				// Seconds since the epoch in local time minus the announcement's end time; a
				// positive value means the announcement has ended.
				endSec = (int)(DateTime.Now - dtStart).TotalSeconds - Common.instance.announcementData.EndTime;

				DateTime dtEnd = GetTime(Common.instance.announcementData.EndTime+"");
				remainDays = (int)(dtEnd - DateTime.Now).TotalDays;

			}
			
			// Hidden when the announcement is closed or has ended; otherwise the label shows the
			// whole days left.
			if(Common.instance.announcementData.Open != 1 || endSec > 0)
			{
				announcementBtn.SetActive(false);
			}else
			{
				remainDaysLabel.text = "剩余"+remainDays+"天";
			}
		}
		

		if(Application.platform == RuntimePlatform.Android)
		{
			clas = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject>("currentActivity");
			if(Common.instance.GetRequestVideoAd() == false)
			{
				obj.Call("RequestVideoAd");
			}
		}

	}


	void UpdateWorldOffset()
	{
		int progress = Common.instance.GetLevelProcess();
		if(progress>75)
		{
			progress = 75;
		}
		int mapIndex = (progress-1)/defines.PER_WORLD_LEVLE_COUNT+1;

		// The panel clip offset is the negative of the view's position, so the two stay in step.
		scoreView.transform.localPosition = new Vector2(worldOffset[mapIndex-1], 0);

		scorePanel.clipOffset = new Vector2(-worldOffset[mapIndex-1], 0);
		scoreView.UpdatePosition();
	}

	public System.DateTime GetTime(string timeStamp)
	{
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		// Appending seven zeros turns seconds into 100 ns ticks, e.g. "60" becomes 600000000
		// ticks, one minute.
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		return dtStart.Add(toNow);
	}
	
	// Update is called once per frame
	void Update () {

		if(hasAdIcon != null)
		{
			if(Common.instance.GetRequestVideoAd() == true)
			{
				hasAdIcon.SetActive(true);
			}else
			{
				hasAdIcon.SetActive(false);
			}
		}

		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				
				if(Common.instance.getShopOpen() == true)
				{
					return;
				}
				
				
				ReturnStart();
				
				return;
			}
		}

	}

	void ReturnStart()
	{
		Application.LoadLevel("start");
	}

	void SetShowWorld(int worldId)
	{
	}
}
