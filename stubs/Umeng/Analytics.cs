// Stand-in for the Umeng analytics SDK: keeps the app key and channel, logs every call and records it in
// Analytics.Calls ("StartLevel level_1", "Event EnterShop life", ...). Nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }

		/// <summary>Every call, in order.</summary>
		public static readonly List<string> Calls = new List<string>();

		protected static void Record(params object[] call)
		{
			string line = string.Join(" ", call);
			Calls.Add(line);
			Debug.Log("Umeng: " + line);
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Record("Start", appKey, channelId);
		}

		/// <summary>
		/// SetLogEnabled(false) silences nothing here: every call, this one included, still goes to
		/// Debug.Log, while the real SDK switches its own logging with it.
		/// </summary>
		public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value); }
		public static void Event(string eventId) { Record("Event", eventId); }
		public static void Event(string eventId, string label) { Record("Event", eventId, label); }
		public static void onResume(string appKey, string channelId) { Record("onResume", appKey, channelId); }
		public static void onPause() { Record("onPause"); }
		public static void onKillProcess() { Record("onKillProcess"); }
	}

	public class GA : Analytics
	{
		public enum PaySource { 移动 }

		public static void StartLevel(string level) { Record("StartLevel", level); }
		public static void FinishLevel(string level) { Record("FinishLevel", level); }
		public static void FailLevel(string level) { Record("FailLevel", level); }
		public static void Pay(double cash, PaySource source, double coin) { Record("Pay", cash, source, coin); }
		public static void Buy(string item, int amount, double price) { Record("Buy", item, amount, price); }
	}
}
