using UnityEngine;

public class ItemBtnControl : MonoBehaviour {
	public UILabel itemNum;

	// Use this for initialization
	void Start () {
		// Polls the item count every 0.1 seconds instead of each frame.
		InvokeRepeating ("UpdateItemNum", 0.1f, 0.1f);
	}
	
	void UpdateItemNum() {
		if (itemNum != null) {
			int itemCount = Common.instance.GetItemCount();
			itemNum.text = itemCount.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
