using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, empty PlayerPrefs but 5 lives, and the scenes of example/; it fails
/// if a script logged an error or threw.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Common.instance.setLife(5);
		Common.instance.setShopOpen(false);
		Common.instance.setInUIPress(false);
		Common.instance.setUnlockBoard(false);
		Common.instance.RequestVideoAdBack("");
		Common.instance.announcementData = new AnnouncementModel();
		GameControl.isWindowOpen = false;
		Host.Frame();
	}

	public void Dispose() { Assert.Empty(Host.Errors); }

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frame();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void Click(string name) { Find(name).SendMessage("OnClick"); }

	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>Whether a label shows the text.</summary>
	protected static bool Shown(string text)
	{
		return System.Array.Exists(GameObject.FindObjectsOfType(typeof(UILabel)), l => ((UILabel)l).text == text);
	}

	/// <summary>Both objects are told of the collision, each with the other's collider.</summary>
	protected static void Collide(GameObject a, GameObject b, Vector2 normal)
	{
		a.SendMessage("OnCollisionEnter2D", new Collision2D(b.GetComponent<Collider2D>(), normal), SendMessageOptions.DontRequireReceiver);
		b.SendMessage("OnCollisionEnter2D", new Collision2D(a.GetComponent<Collider2D>(), -normal), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Loads a level built as level_1 is, changed as given.</summary>
	protected static void LoadLevel(string scene, System.Action<GameControl> change)
	{
		Host.Scene(scene, () => { Scenes.BuildLevel(); change(Find("Main Camera").GetComponent<GameControl>()); });
		Load(scene);
	}

	/// <summary>level_1 with the first bullet ready.</summary>
	protected static void Ready()
	{
		Load("level_1");
		Host.Run(1.5f);
	}

	/// <summary>An object of the level with a collider, at (x, 0).</summary>
	protected static GameObject Piece(string name, string tag, float x, params System.Type[] components)
	{
		GameObject go = Scenes.Make(name);
		go.tag = tag;
		go.transform.position = new Vector2(x, 0);
		go.AddComponent<Collider2D>();
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>Fires at the monster; the bullet in flight.</summary>
	protected static GameObject Shoot()
	{
		Fire(Find("monster").transform.position);
		return GameObject.FindWithTag("Bullet");
	}

	/// <summary>Presses and releases the pointer on a world point, a frame each.</summary>
	protected static void Fire(Vector2 world)
	{
		Vector2 screen = Camera.main.WorldToScreenPoint(world);
		Host.Press(screen);
		Host.Frame();
		Host.Release(screen);
		Host.Frame();
	}
}
