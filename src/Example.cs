/*
 * Starts Umeng analytics with an app key and channel and turns on its log, then draws two buttons
 * that report the start and the finish of one named level.
 */
using UnityEngine;

public class Example : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_APP_KEY", "App Store");//按实际key及渠道 填写
        Umeng.Analytics.SetLogEnabled(true);//可选
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
        {
            Umeng.GA.StartLevel("your level name");
        }
        if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
        {
            Umeng.GA.FinishLevel("your level name");                
        }        
    }
}
