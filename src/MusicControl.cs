using UnityEngine;

/// <summary>
///  背景音乐播放控制
/// </summary>
public class MusicControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Common.instance.GetMusicOn()==0)
		{
			Common.instance.TurnOnMusic(false);
		}
	}
	
	public void Awake(){
		// Checked in Awake and again in Start, because TurnOnMusic only reaches sources that exist
		// when it runs.
		if(Common.instance.GetMusicOn()==0)
		{
			Common.instance.TurnOnMusic(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
