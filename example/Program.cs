// The start: plays the engine's part for one run of the game on the engine stand-in. It loads the start page, lets
// the story play, clicks the start button, shows the announcement when the discount server is served, clicks level 1, aims and fires at the monster, delivers the hit, and prints
// what the game's own objects and PlayerPrefs hold after each step.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		PlayerPrefs.SetString("AnnouncementUrl", "http://127.0.0.1:8000/discount.json");
		Application.LoadLevel("start");
		Host.Run(0.1f);
		Print("loaded");
		Host.Run(1);
		Console.WriteLine("story played: " + !GameObject.Find("Story") + ", config button shown: " + (GameObject.Find("BtnConfig") != null));
		GameObject.Find("BtnStart").SendMessage("OnClick");
		Host.Run(0.7f);
		Print("start button clicked");
		GameObject announcement = GameObject.Find("BtnAnnouncement");
		if (announcement)
		{
			announcement.SendMessage("OnClick");
			Host.Run(0.1f);
			Texture2D image = GameObject.Find("Image").GetComponent<UI2DSprite>().sprite2D.texture;
			Console.WriteLine("announcement: " + GameObject.Find("RemainDays").GetComponent<UILabel>().text + ", image " + image.width + "x" + image.height);
		}
		else Console.WriteLine("announcement: none (the discount server is not served)");
		GameObject.Find("slBtn1_1").SendMessage("OnClick");
		Host.Run(0.7f);
		Print("level 1 clicked");
		Host.Run(1.5f);
		GameObject monster = GameObject.Find("monster");
		Vector2 target = Camera.main.WorldToScreenPoint(monster.transform.position);
		Host.Press(target);
		Host.Frame();
		Host.Release(target);
		Host.Frame();
		GameObject bullet = GameObject.FindWithTag("Bullet");
		Console.WriteLine("fired toward " + target + ", bullet velocity " + bullet.GetComponent<Rigidbody2D>().velocity);
		while (((Vector2)(bullet.transform.position - monster.transform.position)).magnitude > 0.5f && Host.Time < 60) Host.Frame();
		bullet.SendMessage("OnCollisionEnter2D", new Collision2D(monster.GetComponent<Collider2D>(), Vector2.up));
		monster.SendMessage("OnCollisionEnter2D", new Collision2D(bullet.GetComponent<Collider2D>(), -Vector2.up));
		Host.Frame();
		Print("bullet hit the monster");
		Host.Run(5);
		Print("results");
		GameObject board = GameObject.Find("LevelClearLayerNew(Clone)");
		Console.WriteLine("result board: " + (board ? board.GetComponent<Animator>().PlayingState : "none") + ", level name " + board.GetComponentInChildren<LevelClearControl>().levelNameLabel.text + ", score " + GameObject.Find("Score").GetComponent<UILabel>().text);
		return Host.Errors.Count == 0 && Common.instance.GetLevelState("level_1") > 0 && Common.instance.GetLevelState("level_2") == -1 ? 0 : 1;
	}

	static void Print(string step)
	{
		GameObject score = GameObject.Find("getScoreLabel");
		Console.WriteLine(step + ": scene " + Application.loadedLevelName + ", lives " + Common.instance.getLife()
			+ (score ? ", score label " + score.GetComponent<UILabel>().text : "")
			+ ", level_1 stars " + Common.instance.GetLevelState("level_1") + ", level_2 state " + Common.instance.GetLevelState("level_2"));
	}
}
