using UnityEngine;

/// <summary>
/// 删除本地存储记录后的占位脚本
/// </summary>
public class DeleteSaveControl : MonoBehaviour {
	public int delete;


	// Use this for initialization
	void Start () {
		// Setting delete to 1 wipes every saved key, firstStart included, when the scene starts.
		if(delete==1){
			PlayerPrefs.DeleteAll();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
