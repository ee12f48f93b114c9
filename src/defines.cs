using UnityEngine;


/// <summary>
/// 定义一些变量
/// </summary>
public class defines : MonoBehaviour {

	//默认最大体力是5格
	public const int MAX_LIFE = 5;

	//恢复一格体力的时间
	public const int RECOVER_LIFE_TIME=300;

	//最大关卡数
	public const int MAX_LEVEL = 100;

	//最大世界数目
	public const int MAX_WORLD=5;


	//每个世界关卡数
	public const int PER_WORLD_LEVLE_COUNT = 15;

	public const bool AD_ON=true;

	//玩每关消耗体力值
	public const int PER_LEVEL_COST_LIFE=1;

	//注意要修改计费点
	public const int CARRY_ID = 3;
	
	//货币类型
	public enum CurrencyType
	{
		/// <summary>
		/// Values run on from 0, so inserting a member shifts every later value.
		/// </summary>
		life = 0,		//体力
		diamond,		//钻石
		bullet,			//子弹
		RMB				//人民币
		
	};

	//游戏状态
	public enum MainGameStatus
	{
		GameStart		=0,
		GamePrepare		,
		/// <summary>
		/// The only status in which BulletControl reads aiming input.
		/// </summary>
		GamePlay		,
		GameClear		,
		GameEnd			,

	}
	
	//窗口类型	
	public enum YesOrNoWindowType
	{
		MainGameHome		=0,				//在游戏内点击了返回按钮，此时出现
		MainGameReplay					,	//在游戏内点击了重玩按钮，此时出现
		MainGameAddBullet				,	//在游戏内点击了加物品按钮，此时出现
		MainGameQuit					,	//退出游戏
		
	};
	

	
	//窗口类型	
	public enum EndureWindowType
	{
		EndureWindow_BuyItem		=0,				//购买道具
		EndureWindow_BuyBullet					,	//购买子弹
	};
	
	//无限体力状态，与GetIsInfiniteLife()比较
	public class IsInfiniteState
	{
		//已拥有无限体力
		public const int IsInfinite = 1;
	}

	//关卡状态，与GetLevelState()比较
	public class LevelState
	{
		//未开启过的关卡
		public const int Normal = 0;
	}

	/// <summary>
	/// BillingResultCallBack compares against these values to decide how a paid purchase is
	/// delivered.
	/// </summary>
	public enum PayType{
		diamond=0,
		unclockOneWorld,
		unclockAllWorld

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	
	
}
