/*
 * Routes clicks on one NGUI button to an action chosen by an integer set per instance: opening
 * confirm windows, loading scenes after a short delay, opening the shop, starting purchases and
 * unlocking worlds. The press and click handlers toggle a shared UI-press flag in Common. Open
 * windows are tracked through a static flag on GameControl. Purchase results arrive as key-value
 * strings through the AnySDK IAP listener registered in Start. World unlocks find lock objects by
 * the name worldlock plus an id and call their unlock method.
 */
using UnityEngine;

using System.Collections.Generic;
using LitJson;

using anysdk;

public class ButtonControl : MonoBehaviour
{
    public GameObject button;
    public int buttonType;
	public GameObject closeObj;
	
	
	/// <summary>
	/// The values are implicit and consecutive from ReplayBtn = 0, so the buttonType integers set
	/// on objects depend on this order. Inserting or reordering members changes what every existing
	/// button does. An integer outside the enum reaches the default case and does nothing.
	/// </summary>
	enum ButtonType
	{
	  ReplayBtn = 0,
	  HomeBtn ,
	  NextBtn ,
	  StartGameBtn,
	  SoundBtn,
	  ReturnStart,
	  AddBullet,
	  ShopLife,
	  ShopDiamond,
	  CloseObj,
	  UnlockWorld,
	  UnlockWorldAll,
	  UseThrowBullet,
	  Announcement,
	  AnnouncementBuy,
	  EndReplayBtn,
	  EndHome,
	  CloseAddBullet,
	  DiamondLevelHome,
	  EndLoseReplayBtn,
	};
	
	/// <summary>
	/// Compared with "5" and "10" in IAPExternalCall to choose between unlocking one world or all
	/// worlds after a successful payment.
	/// </summary>
	private string orderId;
	
	private Dictionary<string, string> mProductionInfo = new Dictionary<string, string>();

	// Use this for initialization
	void Start () {
		UIEventListener.Get(button).onClick = ButtonClick;
		UIEventListener.Get(button).onPress = ButtonPress;
		
		// The callback is passed by name as a string, so it has to keep matching the method name
		// IAPExternalCall.
		AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Mirrors the touch state into Common: pressing sets the flag and releasing clears it.
	/// </summary>
	void ButtonPress(GameObject button, bool isPress) {
		if (isPress) {
			Common.instance.setInUIPress(true);
		} else {
			Common.instance.setInUIPress(false);
		}
	}
	
    void ButtonClick(GameObject button)
    {
		// Sets the flag again on click. Only the replay, home and throw-bullet cases reset it
		// below. Replay and home return early with it still true when a window is already open or
		// the game has ended.
		Common.instance.setInUIPress(true);
        Debug.Log("NGUI button name :" + buttonType);
		ButtonType currentButton = (ButtonType)buttonType;
		switch (currentButton) {
		case ButtonType.ReplayBtn:
			// Blocks stacking confirm windows and ignores the button after the game ends. The
			// static flag is cleared again by the close button's handler.
			if (GameControl.isWindowOpen || Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd) {
				return;
			}
			GameControl.isWindowOpen = true;
			GameObject window = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_ReplayWindow"));
			YesOrNoWindowControl yesOrNoScript = window.GetComponent<YesOrNoWindowControl>();
			yesOrNoScript.type = (int)defines.YesOrNoWindowType.MainGameReplay;
			yesOrNoScript.InitInfo();
			Common.instance.setInUIPress(false);
			break;
		case ButtonType.HomeBtn:
			if (GameControl.isWindowOpen || Common.instance.GetGameStatus() == defines.MainGameStatus.GameEnd) {
				return;
			}
			GameControl.isWindowOpen = true;
			GameObject window1 = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_YesOrNoWindow"));
			YesOrNoWindowControl yesOrNoScript1 = window1.GetComponent<YesOrNoWindowControl>();
			yesOrNoScript1.type = (int)defines.YesOrNoWindowType.MainGameHome;
			yesOrNoScript1.InitInfo();
			Common.instance.setInUIPress(false);
			break;
		case ButtonType.EndHome:
        	// Scene changes go through Invoke with a 0.6 s delay. GameStart and backSelectLevel
        	// both load LevelSelectScene, and ReturnStart loads the start scene.
        	Invoke("backSelectLevel", 0.6f);
			break;
		case ButtonType.NextBtn:
		//解锁下一关
			Nextlevel();
	        Invoke("backSelectLevel", 0.6f);
			break;
		case ButtonType.StartGameBtn:
			Invoke("GameStart", 0.6f);
			break;
		case ButtonType.SoundBtn:
			UIButton soundButton = button.GetComponent<UIButton>();
			// Only swaps the button's normal sprite name; this case changes no sound state.
			soundButton.normalSprite = "btyinyue_close";
			break;
		case ButtonType.ReturnStart:
			Invoke("ReturnStart", 0.6f);
			break;
		case ButtonType.AddBullet:
			// Main Camera is looked up by name. DontRequireReceiver means nothing happens, and
			// nothing is logged, if no component there has the method.
			GameObject.Find("Main Camera").SendMessage("openAddBulletBoard", SendMessageOptions.DontRequireReceiver);
			break;
		case ButtonType.ShopLife:
			// The shop-open flag in Common keeps a second shop window from opening. ShopLife
			// parents the window to Panel, while ShopDiamond parents it to UI Root and switches it
			// to another page.
			if (Common.instance.getShopOpen()) {
				return;
			}
			NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/ShopWindow"));
			Common.instance.setShopOpen(true);
			Umeng.Analytics.Event ("EnterShop", "life");
			break;
		case ButtonType.ShopDiamond:
			if (Common.instance.getShopOpen()) {
				return;
			}
			GameObject shopDiamondObj = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)Resources.Load ("Prefab/UI/ShopWindow"));
			ShopUIControl currencyScript = shopDiamondObj.GetComponent<ShopUIControl>();
			currencyScript.ChangePage();
			Common.instance.setShopOpen(true);
			Umeng.Analytics.Event ("EnterShop", "diamond");
			break;
		case ButtonType.CloseObj:
			Destroy(closeObj);
			break;
		case ButtonType.UnlockWorld:
			// Starts billing for product "004" and stores this object and the one-world pay type
			// in Common. UnlockWorldAll does the same with "005" and the all-world type.
			Common.instance.DoBilling("004");
			Common.instance.payItemObj = gameObject;
			Common.instance.payType = defines.PayType.unclockOneWorld;
			break;
		case ButtonType.UnlockWorldAll:
			Common.instance.DoBilling("005");
			Common.instance.payItemObj = gameObject;
			Common.instance.payType = defines.PayType.unclockAllWorld;
			break;
		case ButtonType.UseThrowBullet:
			// Cleared before the window check, unlike the replay and home cases, so this case
			// never leaves the flag set.
			Common.instance.setInUIPress(false);
			if (GameControl.isWindowOpen) {
				return;
			}
			GameObject.Find("Main Camera").SendMessage("UseThrowBullet", SendMessageOptions.DontRequireReceiver);
			Umeng.Analytics.Event ("ItemUse");
			break;
		case ButtonType.Announcement:
			NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/Announcement"));
			break;
		case ButtonType.AnnouncementBuy:
			NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load ("Prefab/UI/ShopWindow"));
			Destroy(closeObj);
			break;
		case ButtonType.EndReplayBtn:
			// Replay costs one life unless lives are infinite. With 3 lives in the finite state,
			// the count drops to 2 and the current scene reloads. With 0 lives, an info window
			// appears and nothing reloads.
			if (Common.instance.getLife() >= 1 && Common.instance.GetIsInfiniteLife() != defines.IsInfiniteState.IsInfinite) {
				Common.instance.setLife(Common.instance.getLife() - 1);
				Application.LoadLevel(Application.loadedLevelName);
			} else if (Common.instance.GetIsInfiniteLife() == defines.IsInfiniteState.IsInfinite) {
				Application.LoadLevel(Application.loadedLevelName);
			} else {
				GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel infoLabel = infoWindow.GetComponentInChildren<UILabel>();
				infoLabel.text = "体力不足!";
			}
			break;
		case ButtonType.EndLoseReplayBtn:
			Application.LoadLevel(Application.loadedLevelName);
			break;
		case ButtonType.CloseAddBullet:
			GameObject.Find("Main Camera").SendMessage("GameLose", SendMessageOptions.DontRequireReceiver);
			Destroy(closeObj);
			break;
		case ButtonType.DiamondLevelHome:
			Invoke("backSelectLevel", 0.6f);
			// Resets this level's state to Normal in Common at once; only the scene load waits.
			Common.instance.SetlevelState(Application.loadedLevelName, defines.LevelState.Normal);
			break;
		default:
			break;
		}
	}
	
	void Onclick() 
    {
   		Application.LoadLevel("LevelSelectScene");
    }

    void GameStart()
    {
		Application.LoadLevel("LevelSelectScene");
    }

    void backSelectLevel()
    {
		Application.LoadLevel("LevelSelectScene");
    }

    void Replay()
    {
		Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Looks up the level after the loaded one by scene name and sets its lock value to 1, the same
    /// call BtnSelectLevel makes for the level it opens.
    /// </summary>
    void Nextlevel()
    {
		string ls = Common.instance.GetNextLevelName(Application.loadedLevelName);
		Common.instance.SetLevelLock(ls, 1);
    }

    void ReturnStart()
    {
        Application.LoadLevel("start");
    }
	
	void ShowVideoAd() {
	}
	
	/// <summary>
	/// For one world, the id from Common picks the object worldlock plus the id, e.g. id 3 finds
	/// worldlock3. An id of 0 or less skips the unlock but still closes the window and logs the
	/// event. For all worlds, worldlock2 through worldlock5 are tried, and names not found are
	/// skipped.
	/// </summary>
	public void UnclockWorldSuccess(bool isAll) {
		if (!isAll) {
			int worldId = Common.instance.GetBuyWorldId();
			if (worldId > 0) {
				GameObject currentWorldObj = GameObject.Find("worldlock" + worldId);
				WorldLockControl currentScript = currentWorldObj.GetComponent<WorldLockControl>();
				currentScript.unLockWorld();
			}
			Destroy(closeObj);
			Umeng.Analytics.Event ("PayForWorld", "5");
		} else {
			for (int i = 2; i <= 5; i++) {
				GameObject worldObj = GameObject.Find("worldlock" + i);
				if (worldObj != null) {
					WorldLockControl currentScript = worldObj.GetComponent<WorldLockControl>();
					currentScript.unLockWorld();
				}
			}
			Destroy(closeObj);
			Umeng.Analytics.Event ("PayForWorld", "10");
		}
		
	}
	
	/// <summary>
	/// The message must contain code and msg keys; a missing key or a non-numeric code throws. Only
	/// code 0 acts, repeating UnclockWorldSuccess's logic chosen by orderId, and every other code
	/// is ignored.
	/// </summary>
	void IAPExternalCall(string msg) {
		Debug.Log ("IAPExternalCall(" + msg + ")");
		Dictionary<string, string> dictionary = AnySDKUtil.stringToDictionary(msg);
		int code = int.Parse(dictionary["code"]);
		string message = dictionary["msg"];
		switch (code) {
		case 0:
			if (orderId == "5") {
				int worldId = Common.instance.GetBuyWorldId();
				if (worldId > 0) {
					GameObject currentWorldObj = GameObject.Find("worldlock" + worldId);
					WorldLockControl currentScript = currentWorldObj.GetComponent<WorldLockControl>();
					currentScript.unLockWorld();
				}
				Destroy(closeObj);
				Umeng.Analytics.Event ("PayForWorld", "5");
			} else if (orderId == "10") {
				for (int i = 2; i <= 5; i++) {
					GameObject worldObj = GameObject.Find("worldlock" + i);
					if (worldObj != null) {
						WorldLockControl currentScript = worldObj.GetComponent<WorldLockControl>();
						currentScript.unLockWorld();
					}
				}
				Destroy(closeObj);
				Umeng.Analytics.Event ("PayForWorld", "10");
			}
			// 支付成功
			break;
		case 1:
			break;
		case 2:
			break;    
		case 3:
			break;    
		case 4:
			break; 
	    case 7:
	        break;
		default:
			break;
		}
	}
}
