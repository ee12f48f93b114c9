/*
 * Keeps one object alive across scene loads to report app resume, pause and quit to Umeng
 * analytics.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {

    /// <summary>
    /// Starts true because Start has already reported a resume, so the first pause callback reports
    /// a pause; the flag then flips on every callback, alternating pause and resume.
    /// </summary>
    private bool isPause = true;
	void Start () {
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);

	}

    private void OnApplicationPause()
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
        isPause = !isPause;
    }

    private void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
