/*
 * Confirm window that, for the buy-item type, trades 10 diamonds for 3 items when the player can
 * afford it and shows an info message either way. It marks the UI as pressed while it is open. On
 * click it clears that flag and the shared window-open flag, then destroys itself. The buy-bullet
 * type does nothing on click and leaves the window open.
 */
using UnityEngine;

public class EndureWindowControl : MonoBehaviour {
	public defines.EndureWindowType type;
	public GameObject button;
	// Use this for initialization
	void Start () {
		Common.instance.setInUIPress(true);
        UIEventListener.Get(button).onClick = ButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(GameObject btn) {
		switch (type) {
		case defines.EndureWindowType.EndureWindow_BuyItem:
			// The check is inclusive: 12 diamonds leaves 2 and adds 3 items, exactly 10 leaves 0,
			// and 9 changes nothing.
			if (Common.instance.getDiamond() >= 10) {
				GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel infoLabel = infoWindow.GetComponentInChildren<UILabel>();
				infoLabel.text = "购买成功，穿透弹+3个。";
				Common.instance.SetItemCount(Common.instance.GetItemCount() + 3);
				Common.instance.setDiamond(Common.instance.getDiamond() - 10);
				Common.instance.setInUIPress(false);
				GameControl.isWindowOpen = false;
				Destroy(gameObject);
				Umeng.Analytics.Event ("ItemBuy");
			} else {
				GameObject infoWindow = NGUITools.AddChild(GameObject.Find("Panel"), (GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel infoLabel = infoWindow.GetComponentInChildren<UILabel>();
				infoLabel.text = "钻石数量不足。";
				Common.instance.setInUIPress(false);
				GameControl.isWindowOpen = false;
				Destroy(gameObject);
			}
			break;
		case defines.EndureWindowType.EndureWindow_BuyBullet:
			break;
		default:
			break;
		}
	}
}
