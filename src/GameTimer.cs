/*
 * Restores life over time. Start schedules LifeTimerSchedual every second and runs LifeTimer once;
 * LifeTimer, also reached through OnApplicationFocus, credits lives for the time since the stored
 * timestamp. The per-second tick writes the timestamp and remaining seconds through Common, so
 * that gap can be computed after the game is closed.
 */
using UnityEngine;
using System;

/// <summary>
/// 体力购买计时器，当体力达到上限时停止计时
/// </summary>
public class GameTimer : MonoBehaviour {
	public static GameTimer instance;

	private int timeLeft;

	static GameTimer()
	{
		GameObject gameObject = new GameObject("Common");
		DontDestroyOnLoad(gameObject);
		
		instance = gameObject.AddComponent<GameTimer>();
		}
	// Use this for initialization
	void Start () {

		InvokeRepeating("LifeTimerSchedual",0,1);

		LifeTimer();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// 刚刚开启游戏时的体力购买方法，通过退出游戏记录退出游戏时的时间戳，保存起来。
	/// 开启游戏时获取当前时间戳和保存起来的时间戳 ，获取两个时间戳的差值，差值达到
	/// 300S的倍数则体力+1.
	/// </summary>
	public void LifeTimer()//获取体力上限
	{
		
		
		timeLeft=defines.RECOVER_LIFE_TIME;
		
		//第一次退出的时候记录下退出的时间戳，如果是第一次进游戏，则以此时的时间戳作为起始点
		string timeStamp=Common.instance.GetTimeStamp();
		if(timeStamp==string.Empty){
			Common.instance.SetTimeStamp();

			timeStamp=Common.instance.GetTimeStamp();
		}
		
		
		
		
		
		TimeSpan timeSpan=(DateTime.Now-DateTime.Parse(timeStamp));
		int diffSeconds=(int)timeSpan.TotalSeconds;
		

		//保存的时间
		int lastLifeTime=Common.instance.GetTimeLife();

		//当前的生命值
		int curLifeCount=Common.instance.getLife();

		int tempLifeCount=0;
		//小于300秒
		if(diffSeconds-lastLifeTime<=0){
			timeLeft=lastLifeTime-diffSeconds;
		}else if(diffSeconds-lastLifeTime>0 && diffSeconds-lastLifeTime<defines.RECOVER_LIFE_TIME){
			tempLifeCount++;
			timeLeft=defines.RECOVER_LIFE_TIME-(diffSeconds-lastLifeTime);
		}else{
			diffSeconds-=lastLifeTime;
			tempLifeCount++;
			tempLifeCount+=diffSeconds/defines.RECOVER_LIFE_TIME;//如果是超过300的，此时判定因该回复几格
			timeLeft=defines.RECOVER_LIFE_TIME-diffSeconds%defines.RECOVER_LIFE_TIME;
		}
		
		// Lives credited past GetLifeMaxCount are cut to that maximum; a count already at or above
		// it is left as is.
		if(curLifeCount+tempLifeCount<=Common.instance.GetLifeMaxCount()){
			Common.instance.setLife(curLifeCount+tempLifeCount);
		}else if(curLifeCount<Common.instance.GetLifeMaxCount()){
			Common.instance.setLife(Common.instance.GetLifeMaxCount());
		}
		//记下这次恢复的时间，之后的恢复从这里算起
		Common.instance.SetTimeStamp();
		Common.instance.SetTimeLife(timeLeft);
		
	}

	/// <summary>
	/// 定时计算体力时间的增长计算方法
	/// </summary>
	private void LifeTimerSchedual () //计时器，用于后台恢复体力
	{
		
		Common.instance.SetTimeStamp();
		
		
		Common.instance.SetTimeLife(timeLeft);

		// At full life the countdown resets and holds at RECOVER_LIFE_TIME, so recovery restarts
		// from a full 300 seconds once life drops.
		if(Common.instance.getLife()>=Common.instance.GetLifeMaxCount() ){
			timeLeft=defines.RECOVER_LIFE_TIME;
			return;
		}
		
		if(timeLeft>0){
			
			timeLeft--;
			
		}else{
			timeLeft=defines.RECOVER_LIFE_TIME;
			
			Common.instance.setLife(Common.instance.getLife()+1);
		}
		
	}
	
	public int getLifeTime(){
		return timeLeft;
	}
	
	public void OnApplicationFocus()
	{
		LifeTimer();
	}

}
