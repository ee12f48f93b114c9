// Stand-in for the AnySDK SDK: init stores the keys and contacts nothing, setListener stores the listener, and
// AnySDKUtil.stringToDictionary parses the JSON object message it is given (LitJson).
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace anysdk
{
	public class AnySDK
	{
		static readonly AnySDK instance = new AnySDK();

		public string AppKey { get; private set; }
		public string AppSecret { get; private set; }
		public string PrivateKey { get; private set; }
		public string OauthLoginServer { get; private set; }

		public static AnySDK getInstance() { return instance; }

		public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
		{
			AppKey = appKey;
			AppSecret = appSecret;
			PrivateKey = privateKey;
			OauthLoginServer = oauthLoginServer;
		}
	}

	public class AnySDKIAP
	{
		static readonly AnySDKIAP instance = new AnySDKIAP();

		public MonoBehaviour Listener { get; private set; }
		public string ListenerMethod { get; private set; }

		public static AnySDKIAP getInstance() { return instance; }

		public void setListener(MonoBehaviour listener, string method)
		{
			Listener = listener;
			ListenerMethod = method;
		}
	}

	public static class AnySDKUtil
	{
		/// <summary>{"code":"0","msg":"..."} gives code → "0" and msg → "...".</summary>
		public static Dictionary<string, string> stringToDictionary(string message)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			JsonData json = JsonMapper.ToObject(message);
			foreach (string key in json.Keys) result[key] = json[key].ToString();
			return result;
		}
	}
}
