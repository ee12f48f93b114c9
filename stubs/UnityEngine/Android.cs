// Stand-in for the Android side of the game: AndroidJavaClass and AndroidJavaObject, and the game's activity behind
// UnityPlayer.currentActivity. The activity answers as the phone would, a frame later, through messages to the Common
// object: BuyItem with BillingResultCallBack, RequestVideoAd with RequestVideoAdBack("sucess") and ShowVideo with
// SuccessPlayVideo("sucess"). getPayResylt answers 0, unpaid, unless a test's own call sets Host.PayResult; getSIMType
// answers Host.SimType (0). Every call is recorded in Host.AndroidCalls.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Host.AndroidCall(this, methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = Host.AndroidCall(this, methodName, args);
			return result == null ? default(T) : (T)result;
		}

		public T GetStatic<T>(string fieldName)
		{
			return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)Host.activity : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static partial class Host
	{
		class Message
		{
			public string target;
			public string method;
			public string value;
			public int frame;
		}

		internal static readonly AndroidJavaObject activity = new AndroidJavaObject("activity");
		static readonly List<Message> messages = new List<Message>();

		/// <summary>What getPayResylt answers: 0 (unpaid) unless a test sets it.</summary>
		public static int PayResult;
		public static int SimType;
		public static readonly List<string> AndroidCalls = new List<string>();

		internal static object AndroidCall(AndroidJavaObject target, string method, object[] args)
		{
			if (target != activity) return null;
			AndroidCalls.Add(method);
			switch (method)
			{
			case "BuyItem":
				SendToUnity("Common", "BillingResultCallBack", args[0].ToString());
				break;
			case "RequestVideoAd":
				SendToUnity("Common", "RequestVideoAdBack", "sucess");
				break;
			case "ShowVideo":
				SendToUnity("Common", "SuccessPlayVideo", "sucess");
				break;
			case "getPayResylt":
				return PayResult;
			case "getSIMType":
				return SimType;
			}
			return null;
		}

		static void SendToUnity(string target, string method, string value)
		{
			Message m = new Message();
			m.target = target;
			m.method = method;
			m.value = value;
			m.frame = frameCount;
			messages.Add(m);
		}

		static void DeliverAndroidMessages()
		{
			foreach (Message m in messages.FindAll(x => x.frame < frameCount))
			{
				messages.Remove(m);
				GameObject go = GameObject.Find(m.target);
				if (go != null) go.SendMessage(m.method, m.value);
			}
		}

		static void ResetAndroid()
		{
			messages.Clear();
			AndroidCalls.Clear();
			PayResult = 0;
			SimType = 0;
		}
	}
}
