/*
 * Drives one shop item button. It may apply an announcement discount to its price; on click it
 * either shows a video ad or charges the configured cost currency and grants the item through
 * addProduct. Money purchases start billing elsewhere and can come back through IAPExternalCall,
 * which maps the order id to a diamond amount before granting. Each frame it mirrors the ad-ready
 * flag on the ad icon and, after a finished video, grants one to three lives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using anysdk;

public class ShopItemControl : MonoBehaviour {

	/// <summary>
	/// Result code that IAPExternalCall treats as a completed payment; other codes are ignored.
	/// </summary>
	const int paySuccessCode = 0;

	/// <summary>
	/// costType and buyType hold defines.CurrencyType values stored as int.
	/// </summary>
	public int costType = 0;
	public int costNum = 0;


	public int buyType = 0;
	public int buyNum = 0;

	public UILabel priceLabel;

	public bool isAd = false;


	public int raiseLifeLimitCount = 0;
	public bool isInfiniteLife = false;
	public GameObject closeObj = null;
	public GameObject adIcon = null;

	public int itemId = 0;

	GameObject shopWindow;

	public string price = null;
	public string proId = null;
	public string Proname = null;
	public string serID = null;
	public string proCount = null;
	public string roID = null;
	public string roName = null;
	public string roGrade = null;
	public string roBalance = null;
	public string tipString = string.Empty;

	public string billIndex = string.Empty;

	string orderId;

	AndroidJavaClass clas;
	AndroidJavaObject obj;

	// Use this for initialization
	void Start () {

		int endSec = 0;
		if(Common.instance.announcementData.EndTime != 0)
		{
			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			endSec = (int)(DateTime.Now - dtStart).TotalSeconds - Common.instance.announcementData.EndTime;
		}

		// The discount applies only while the announcement is open and its end time is still
		// ahead.
		if(Common.instance.announcementData.Open == 1 && endSec < 0)
		{

			if(Common.instance.announcementData.DiscountDic.ContainsKey(itemId)){
				costNum = Common.instance.announcementData.DiscountDic[itemId];
				priceLabel.text = costNum.ToString();
			}
		}

		UIEventListener.Get(this.gameObject).onClick = this.ButtonClick;

		if(Application.platform == RuntimePlatform.Android)
		{
			clas = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject>("currentActivity");

			// A SIM type of 3 for item 9 replaces both the label and costNum, so later payment
			// reports use 20.
			int simType = obj.Call<int>("getSIMType");
			
			if(simType == 3 && itemId == 9)
				{
				priceLabel.text = "RMB 20";
				costNum = 20;
			}


		}

		// Payment results arrive by method name in IAPExternalCall.
		AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isAd && adIcon != null)

		{
			if(Common.instance.GetRequestVideoAd() == true)
			{
				adIcon.SetActive(true);
			}else{
				adIcon.SetActive(false);
			}
		}else if(adIcon != null)
		{
			adIcon.SetActive(false);
		}


		if(isAd && Application.platform == RuntimePlatform.Android)
		{
			if(Common.instance.GetSuccessPlayVideo() == true)
			{
				// The int overload excludes the upper bound, giving 1 to 3 lives.
				int life = UnityEngine.Random.Range(1,4);
				Common.instance.setLife(Common.instance.getLife() + life);
				
				Umeng.Analytics.Event("WatchedVideoAD");

				// Clearing the flag keeps the reward from being granted again on the next frame.
				Common.instance.SetSuccessPlayVideo(false);
			}
		}
	}

	private void OnDestroy()
	{
		Common.instance.setInUIPress(false);
	}

	private void IAPExternalCall(string msg)
	{
		Debug.Log ("IAPExternalCall(" + msg +")"); 
		Dictionary<string, string> dictionary = AnySDKUtil.stringToDictionary(msg);
		int code = int.Parse(dictionary["code"]);
		string message = dictionary["msg"];
		
		switch(code)
		{
		case paySuccessCode:
			
			Umeng.Analytics.Event("PayForDiamond",costNum+"");

			// orderId picks buyNum; any other id keeps the buyNum set on the item.
			if(orderId == "10")
			{
				buyNum = 10;
			}else if(orderId == "20")
			{
				buyNum = 100;
			}else if(orderId == "30")
			{
				buyNum = 350;
			}

			addProduct();
			
			break;
		default:
			break; 
		}
	}


	void ButtonClick(GameObject button)
	{

		if(isAd)
		{
			Umeng.Analytics.Event("UIClickVideoAD");
			ShowVideoAd();
			return;
		}


		// Lives cannot be bought while infinite life is on.
		if(buyType == (int)defines.CurrencyType.life && Common.instance.GetIsInfiniteLife() == 1)
		{
			GameObject uiePanel = GameObject.Find("Panel");
			
			GameObject yesOrNoBorld = NGUITools.AddChild(uiePanel,(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
			UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
			label.text = "您已拥有无限体力，无需购买。";

			return;
		}

		switch((defines.CurrencyType)costType)
		{
		case defines.CurrencyType.life:

			// When there are not enough lives, nothing happens and no message is shown.
			if(Common.instance.getLife() >= costNum)
			{
				Common.instance.setLife(Common.instance.getLife()-costNum);

				addProduct();

			}
			break;
		case defines.CurrencyType.RMB:
			
		
			Debug.Log("rmb");
			
			Umeng.GA.Pay(costNum, Umeng.GA.PaySource.移动, buyNum);
			// Billing completes later, so payItemObj and payType tie the result back to this item.
			Common.instance.DoBilling(billIndex);
			
			Common.instance.payItemObj = this.gameObject;
			Common.instance.payType = defines.PayType.diamond;

			
			return;
		case defines.CurrencyType.diamond:
			
			
			if(Common.instance.getDiamond() >= costNum)
			{

				// Life-limit raises and infinite life are applied here before the diamonds are
				// deducted, and addProduct then grants buyNum.
				if(raiseLifeLimitCount > 0)
				{
					Common.instance.SetLifeMaxCount(Common.instance.GetLifeMaxCount() + raiseLifeLimitCount );
				}

				if(isInfiniteLife == true)
				{
					Common.instance.SetIsInfiniteLife(1);
				}


				Common.instance.setDiamond(Common.instance.getDiamond()-costNum);

				addProduct();

			}else
			{
				GameObject uiePanel = GameObject.Find("Panel");
				
				GameObject yesOrNoBorld = NGUITools.AddChild(uiePanel,(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
				label.text = "钻石数量不足。";

				// Switches the open shop window to its second tab.
				shopWindow = GameObject.Find("ShopWindow(Clone)");
				if(shopWindow != null)
				{
					shopWindow.GetComponent<ShopUIControl>().ChangePage();
				}
			}

			
			break;
		default:
			break;
		} 
	}


	public void addProduct()
	{
		// A non-empty tipString is shown before the item is granted.
		if(tipString != string.Empty)
		{
			GameObject uiePanel = GameObject.Find("Panel");
			
			GameObject yesOrNoBorld = NGUITools.AddChild(uiePanel,(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
			UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
			label.text = tipString;
		}
		
		switch((defines.CurrencyType)buyType)
		{
		case defines.CurrencyType.life:
			
			// Reports a unit price by integer division, e.g. a cost of 30 for 10 lives gives 3.
			Umeng.GA.Buy(itemId.ToString(), buyNum, costNum / buyNum);
			Umeng.Analytics.Event("PayFoLife",buyNum+"");
			Common.instance.setLife(Common.instance.getLife()+buyNum);

			
			break;
		case defines.CurrencyType.diamond:
			Debug.Log("购买钻石数量:" + buyNum);
			Common.instance.setDiamond(Common.instance.getDiamond()+buyNum);
			
			
			break;
			
		case defines.CurrencyType.bullet:
			
			// A bullet purchase sends addBullet to the main camera and destroys closeObj rather
			// than changing a stored count.
			GameObject.Find("Main Camera").SendMessage("addBullet");

			Umeng.GA.Buy(itemId.ToString(), 1, 1);

			Umeng.Analytics.Event("PayForContinue");

			Destroy(closeObj);
			
			break;


		default:
			break;
		}
	}

	void ShowVideoAd()
	{
		//和广告控制端交互
		if(Common.instance.GetRequestVideoAd() == false)
		{
			// With no ad ready it requests one; the ad icon shows once the ready flag is set.
			Debug.Log("ShowVideoAd() isHasVideoAd false :");
			obj.Call("RequestVideoAd");
		}else{
			Debug.Log("ShowVideoAd() isHasVideoAd true :");
			obj.Call("ShowVideo");
		}
	}
}
