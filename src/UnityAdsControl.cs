/*
 * Initializes Unity Ads when the platform supports it, then makes a click on the assigned button
 * show an ad when one is ready and log the result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsControl : MonoBehaviour 
{
    public GameObject button;
    private static System.Action<ShowResult> s_HandleShowResult;//这是个委托事件
	// Use this for initialization
	void Awake () {
        if (Advertisement.isSupported)
        {
            // The second argument turns test mode off.
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
	}
	
	void Start () {
        UIEventListener.Get(button).onClick = ButtonClick;
	}

    void Update () {
	    
	}

    void ButtonClick(GameObject button)
    {
        // Clicks while no ad is ready do nothing.
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = delegate(ShowResult result)
            {//这是委托内匿名方法的简洁写法
                Debug.Log(result.ToString());
            };
            Advertisement.Show(null,options);
        }
    }
}
