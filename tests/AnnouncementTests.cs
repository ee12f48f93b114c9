/*
 * Tests the discount announcement from download to use. A local Server serves a JSON announcement
 * and an image, and the start scene reads the announcement URL from PlayerPrefs and fills
 * Common.instance.announcementData. The level select scene and shop then show that data or act on
 * it. Each test owns one Server, and the explicit IDisposable.Dispose stops it before running the
 * inherited check that no script logged an error.
 */
using System;
using UnityEngine;
using Xunit;

public class AnnouncementTests : GameTest, IDisposable
{
	readonly Server server = new Server();
	/// <summary>
	/// Read once when the class is first used, so every end time is a fixed offset from it; the
	/// one-hour and ten-day margins leave room for the time the tests take.
	/// </summary>
	static readonly long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	/// <summary>Serves the announcement and a 320x200 PNG header, and lets the start page fetch it.</summary>
	void Announce(int open, long endTime)
	{
		server.Add("discount.json", "{\"opendiscount\":" + open + ",\"endtime\":" + endTime + ",\"imgurl\":\"" + server.Url
			+ "a.png\",\"item\":[{\"id\":1,\"price\":5},{\"id\":9,\"price\":12}]}");
		server.Add("a.png", new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 1, 64, 0, 0, 0, 200 });
		PlayerPrefs.SetString("AnnouncementUrl", server.Url + "discount.json");
		Load("start");
		Host.Frame();
	}

	/// <summary>
	/// Because the class lists IDisposable again, xUnit calls this method instead of
	/// GameTest.Dispose, so it has to call the base Dispose itself after stopping the server.
	/// </summary>
	void IDisposable.Dispose()
	{
		server.Dispose();
		Dispose();
	}

	[Fact]
	public void StartPageLoadsTheAnnouncement()
	{
		Announce(1, now + 3600);
		AnnouncementModel data = Common.instance.announcementData;
		Assert.Equal(1, data.Open);
		Assert.Equal(now + 3600, data.EndTime);
		Assert.Equal(server.Url + "a.png", data.ImgUrl);
		Assert.Equal(5, data.DiscountDic[1]);
		Assert.Equal(12, data.DiscountDic[9]);
	}

	[Fact]
	public void ADiscountedShopItemShowsAndChargesItsPrice()
	{
		Announce(1, now + 3600);
		Load("LevelSelectScene");
		Click("BtnShopLife");
		Host.Frame();
		// Only the life item changes: it shows 5, a price from the announcement's item list, while
		// the diamond item keeps 6.
		Assert.Equal("6", Find("diamondItem").GetComponent<ShopItemControl>().priceLabel.text);
		Assert.Equal("5", Find("lifeItem").GetComponent<ShopItemControl>().priceLabel.text);
		Common.instance.setDiamond(7);
		Click("lifeItem");
		// 7 diamonds minus the discounted 5 leaves 2, and lives go from the 5 set by GameTest to
		// 10.
		Assert.Equal(2, Common.instance.getDiamond());
		Assert.Equal(10, Common.instance.getLife());
	}

	/// <summary>
	/// The cases are an open announcement ending in ten days and ten minutes, a closed one, and one
	/// that expired ten minutes ago.
	/// </summary>
	[Theory]
	[InlineData(1, 10 * 86400 + 600, true)]
	[InlineData(0, 10 * 86400 + 600, false)]
	[InlineData(1, -600, false)]
	public void LevelSelectShowsTheDaysLeftOrHidesAClosedOrExpiredAnnouncement(int open, long endsIn, bool shown)
	{
		Announce(open, now + endsIn);
		Load("LevelSelectScene");
		Assert.Equal(shown, Find("BtnAnnouncement") != null);
		if (shown) Assert.Equal("剩余10天", Text("RemainDays"));
	}

	[Fact]
	public void AnAnnouncementThatNeverArrivedIsHidden()
	{
		// missing.json is never added to the server, so the fetch fails and the empty
		// AnnouncementModel from GameTest stays.
		PlayerPrefs.SetString("AnnouncementUrl", server.Url + "missing.json");
		Load("start");
		Host.Frame();
		Load("LevelSelectScene");
		Assert.Null(Find("BtnAnnouncement"));
	}

	[Fact]
	public void AnnouncementShowsItsImageAndItsBuyButtonOpensTheShop()
	{
		Announce(1, now + 3600);
		Load("LevelSelectScene");
		Click("BtnAnnouncement");
		Host.Frame();
		Click("BtnClose");
		Host.Frame();
		Assert.Null(Find("Announcement(Clone)"));
		Click("BtnAnnouncement");
		// Gives the image download time to finish before its size is checked against the header
		// that was served.
		Host.Run(0.1f);
		Sprite image = Find("Image").GetComponent<UI2DSprite>().sprite2D;
		Assert.Equal(320, image.texture.width);
		Assert.Equal(200, image.rect.height);
		Click("BtnBuy");
		Host.Frame();
		Assert.NotNull(Find("ShopWindow(Clone)"));
		Assert.Null(Find("Announcement(Clone)"));
	}
}
