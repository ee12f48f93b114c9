// Stand-in for the Unity engine's services: PlayerPrefs (in memory), Application, Resources, Input, Screen, Debug,
// GUI.Button and WWW (a real HTTP GET, to this machine only).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }

	public enum KeyCode { Escape = 27 }

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get { return Host.levelName; } }
		public static int loadedLevel { get { return Host.sceneNames.IndexOf(Host.levelName); } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Host.sceneNames[index]); }
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered at the path; any other path gives a blank placeholder named after
		/// its last part, outside the scene.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (!Host.prefabs.TryGetValue(path, out prefab))
			{
				prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				Host.Prefab(path, prefab);
			}
			return prefab;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.pointer; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.pressFrame == Host.frameCount; }
		public static bool GetMouseButton(int button) { return button == 0 && Host.pointerHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.releaseFrame == Host.frameCount; }
		public static bool GetKeyDown(KeyCode key) { int frame; return Host.keyFrames.TryGetValue(key, out frame) && frame == Host.frameCount; }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("log", message); }
		public static void LogError(object message) { Host.Write("error", message); }
	}

	public static class GUI
	{
		/// <summary>True on the frame the pointer is released inside the rect (GUI y runs down from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			Vector2 p = new Vector2(Host.pointer.x, Screen.height - Host.pointer.y);
			return Input.GetMouseButtonUp(0) && position.Contains(p);
		}
	}

	/// <summary>The GET is done before the constructor returns; any host but this machine gives an error without
	/// connecting.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string error;
		public readonly byte[] bytes = new byte[0];

		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				if (!uri.IsLoopback) { error = "Couldn't connect: " + uri.Host + " is not this machine"; return; }
				HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public bool isDone { get { return true; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>Width and height read from the PNG header; anything else gives Unity's 8x8 stand-in picture.</summary>
		public Texture2D texture
		{
			get
			{
				if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return new Texture2D(8, 8);
				return new Texture2D(BigEndian(16), BigEndian(20));
			}
		}

		int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		public void Dispose() { }
	}
}
