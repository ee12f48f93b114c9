using UnityEngine;

public class BtnSelectLevel : MonoBehaviour
{
    public GameObject button;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    void Awake()
    {
		UIEventListener.Get(button).onClick = ButtonClick;
    }

    void ButtonClick(GameObject button)
    {
        Debug.Log("NGUI button name :" + button.name);
		//解锁当前这关
		Common.instance.SetLevelLock (button.name, 1);
		// The button's name is both the level-lock key and the scene name that gets loaded 0.6
		// seconds later.
		this.InvokeRepeating("StartLevel", 0.6f, 1.0f);
    }
	
	void StartLevel() {
		Application.LoadLevel (button.name);
	}
}
