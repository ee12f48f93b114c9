/*
 * Closes the shop window from its close button or, on Android while the shop is open, from the
 * Escape key; closing clears the shop-open flag and destroys the window root. ChangePage switches
 * to the second tab.
 */
using UnityEngine;

public class ShopUIControl : MonoBehaviour {

	public GameObject closeButton;

	public GameObject ShopBorld;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closeButton).onClick = this.ButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
		if(Common.instance.getShopOpen())
		{
			
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					ButtonClick(closeButton);

					return;
				}
			}
		}
		
	}

	public UIToggle tab1;

	public UIToggle tab2;

	public void ChangePage()
	{
		tab1.value = false;
		tab2.value = true;
	}

	void ButtonClick(GameObject button)
	{
		Common.instance.setShopOpen(false);
		Destroy(ShopBorld);
	}
}
