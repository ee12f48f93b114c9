using UnityEngine;

public class CloseButtonControl : MonoBehaviour {
	public GameObject CloseObject;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onClick = ButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clears the shared window-open and UI-press flags before destroying the window.
	/// </summary>
	void ButtonClick(GameObject button) {
		GameControl.isWindowOpen = false;
		Common.instance.setInUIPress(false);
		Destroy(CloseObject);
	}
}
