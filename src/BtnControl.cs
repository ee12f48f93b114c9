using UnityEngine;

public class BtnControl : MonoBehaviour {
	public int type;

	// Use this for initialization
	void Start () {
		// Routes NGUI clicks on this object to ButtonClick, which currently does nothing.
		UIEventListener listen = UIEventListener.Get (this.gameObject);
		listen.onClick = ButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void ButtonClick(GameObject button){
	}
}
