/*
 * Holds game-wide state for the running process. Session flags live in fields, while progress,
 * life, currency and settings persist in PlayerPrefs under string keys, many built from a level
 * name plus a suffix. The static constructor creates a GameObject kept across scene loads and
 * attaches the instance, so the first use of Common.instance builds it. Start seeds life on the
 * first run and, on Android, fetches the current activity that DoBilling and BillingResultCallBack
 * call into. Ad and billing results arrive as string callbacks, and GetAnnouncementData fills
 * announcementData from downloaded JSON.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System; 

/// <summary>
/// 游戏公共类，控制程序运行过程中的各种状态,需要保存的数据通过这个类来进行保存
/// </summary>
public class Common : MonoBehaviour {
	public static Common instance;
	
	/// <summary>
	/// Session-only flags; unlike PlayerPrefs values they reset to these defaults whenever the
	/// process restarts.
	/// </summary>
	private bool isSoundOn=true;
	private bool inUnlockBoard=false;
	private bool inUIPress=false;
	private defines.MainGameStatus gameStatus;
	private bool isBulletFly=false;
	private bool isHasVideoAd=false;
	private bool isSucessPlayAd=false;
	private bool isShopOpen=false;
	
	//用于判断当前是解锁1个还是全部
	private int buyWorldId=0;

	/// <summary>
	/// Object whose ShopItemControl or ButtonControl, chosen by payType, is told of a successful
	/// payment; both must be set before the billing callback arrives.
	/// </summary>
	public GameObject payItemObj;

	public defines.PayType payType;

	private AndroidJavaClass clas;
	/// <summary>
	/// Android activity used for billing calls; it stays null on other platforms and before Start,
	/// so DoBilling and BillingResultCallBack need Android and a completed Start.
	/// </summary>
	public AndroidJavaObject obj;

	static Common()
	{
		GameObject gameObject = new GameObject("Common");
		DontDestroyOnLoad(gameObject);
		
		instance = gameObject.AddComponent<Common>();
	}

	public AnnouncementModel announcementData = new AnnouncementModel();

	/// <summary>
	/// 设置游戏状态，所有界面的状态都通过此函数进行更改
	/// </summary>
	public void SetGameStatus(defines.MainGameStatus status)
	{
		gameStatus = status;
	}

	void Awake(){
	}

	/// <summary>
	/// 获取当前的游戏状态
	/// </summary>
	/// <returns>The game status.</returns>
	public defines.MainGameStatus GetGameStatus()
	{
		return gameStatus;
	}

	/// <summary>
	/// 设置是否炮弹在飞行中
	/// </summary>
	/// <param name="isFly">If set to <c>true</c> is fly.</param>
	public void setBulletFly(bool isFly){
		this.isBulletFly = isFly;
	}


	/// <summary>
	/// 是否已领取过能够直线射击的炮弹
	/// </summary>
	/// <returns>如果为0则未领取</returns>
	public int GetIsGivenThrowBullet()
	{
		return PlayerPrefs.GetInt ("IsGivenThrowBullet",0);
	}

	/// <summary>
	/// 设置是否已领取过能够直线射击的炮弹
	/// </summary>
	public void SetIsGivenThrowBullet()
	{
		PlayerPrefs.SetInt ("IsGivenThrowBullet",1);
	}


	/// <summary>
	/// 获取炮弹是否在飞行中
	/// </summary>
	/// <returns><c>true</c>, 在飞行中, <c>false</c>未发射，静止状态.</returns>
	public bool getBulletFly(){
		return isBulletFly;
	}
	
	public void SetIsPlayedStory(){
		PlayerPrefs.SetInt("PlayedStory",1); 
	}
	
	public int GetIsPlayedStory(){
		return PlayerPrefs.GetInt("PlayedStory",0);
	}
	
	public void setUnlockBoard(bool inUnlock){
		this.inUnlockBoard=inUnlock;
	}
	
	public bool getUnlockBoard(){
		return this.inUnlockBoard;
	}
	
	public void setInUIPress(bool UIPress){
		this.inUIPress=UIPress;
	}
	
	public bool getInUIPress(){
		return this.inUIPress;
	}
	
	public bool getShopOpen(){
		return isShopOpen;
	}

	public void setShopOpen(bool isOpen){
		isShopOpen=isOpen;
	}

	/// <summary>
	/// 用于保存一些需要初始化的数据
	/// </summary>
	void Start () {
		// Runs once per save: life is set to MAX_LIFE (5) only while firstStart is still unset,
		// and deleting all PlayerPrefs makes it happen again.
		if(PlayerPrefs.GetInt("firstStart",0)==0){
			setLife(defines.MAX_LIFE);
			PlayerPrefs.SetInt("firstStart",1);
		}

		if(Application.platform == RuntimePlatform.Android)
		{
			clas = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			obj = clas.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>
	/// 设置玩家的总体力值
	/// </summary>
	public void setLife(int life){
		// Negative values are stored as 0, so setLife(-2) stores 0; there is no upper clamp, so
		// callers enforce the maximum.
		if(life<0){
			life=0;
		}
		PlayerPrefs.SetInt("life",life);
	}

	/// <summary>
	/// 获取游戏中玩家的体力值
	/// </summary>
	/// <returns>The life.</returns>
	public int getLife(){
		// With no default given, an unset key reads as 0.
		return PlayerPrefs.GetInt("life");
	}

	/// <summary>
	/// 设置玩家的钻石量
	/// </summary>
	public void setDiamond(int diamond)
	{
		PlayerPrefs.SetInt("diamond", diamond);

	}
	
	/// <summary>
	/// 获取玩家的钻石量
	/// </summary>
	/// <returns>The diamond count</returns>
	public int getDiamond(){
		return PlayerPrefs.GetInt("diamond");
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// 设置背景声音开关
	/// </summary>
	public void setSoundOn(bool soundOn){
		this.isSoundOn = soundOn;
	}
	
	/// <summary>
	/// 获取背景声音开关
	/// </summary>
	/// <returns><c>true</c>, 背景声音开, <c>false</c> 背景声音关.</returns>
	public bool getSoundOn(){
		return this.isSoundOn;
	}
	
	/// <summary>
	/// 获取关卡的状态
	/// </summary>
	/// <returns>The level state.</returns>
	/// <param name="levelName">Level name.</param>
	public int GetLevelState(string levelName){
		// The raw level name is the key, e.g. "level_3". A value of 0 means unset, and -1 is
		// skipped by GetAllGetStarCount and marks progress for GetLevelProcess; other values are
		// summed as stars.
		return PlayerPrefs.GetInt(levelName,0);
	}
	
	/// <summary>
	/// 设置关卡的状态
	/// </summary>
	/// <param name="levelName">Level name.</param>
	/// <param name="state">State.</param>
	public void SetlevelState(string levelName,int state){
		PlayerPrefs.SetInt(levelName,state);
	}
	
	/// <summary>
	/// 设置关卡的锁住状态，已解锁，未解锁
	/// </summary>
	/// <param name="levelName">Level name.</param>
	/// <param name="isLock">Is lock.</param>
	public void SetLevelLock(string levelName,int isLock){
		// Lock, unlock-effect and diamond flags share the level's key with a suffix appended, e.g.
		// "level_3Lock".
		PlayerPrefs.SetInt(levelName+"Lock",isLock);
	}
	
	/// <summary>
	/// 获取关卡的锁住状态
	/// </summary>
	/// <returns>The level lock.</returns>
	/// <param name="levelName">Level name.</param>
	public int GetLevelLock(string levelName){
		return PlayerPrefs.GetInt(levelName+"Lock",0);
	}
	
	/// <summary>
	/// 设置关卡解锁的动画播放
	/// </summary>
	/// <param name="levelName">Level name.</param>
	/// <param name="isNeedPlay">Is need play.</param>
	public void SetLevelUnlockEffect(string levelName,int isNeedPlay){
		PlayerPrefs.SetInt(levelName+"UnLockEffect",isNeedPlay);
	}
	
	/// <summary>
	/// 获取关卡解锁动画的播放状态
	/// </summary>
	/// <returns><c>true</c>, if level unlock effect was gotten, <c>false</c> otherwise.</returns>
	/// <param name="levelName">Level name.</param>
	public int GetLevelUnlockEffect(string levelName){
		return PlayerPrefs.GetInt(levelName+"UnLockEffect",0);
	}
	
	/// <summary>
	/// 设置过关后获取钻石的一次性开关
	/// </summary>
	/// <param name="levelName">Level name.</param>
	/// <param name="played">If set to <c>true</c> played.</param>
	public void SetLevelDiamondPlayed(string levelName,int played)
	{
		
		PlayerPrefs.SetInt(levelName+"LevelDiamondPlayed",played);
		
	}
	
	public int GetLevelDiamondPlayed(string levelName)
	{
		return PlayerPrefs.GetInt(levelName+"LevelDiamondPlayed",0);
	}
	
	public void SetTimeStamp()
	{
		// Stored in the current culture's format; GameTimer reads it back with DateTime.Parse,
		// which relies on the same culture.
		PlayerPrefs.SetString("TimeStamp",DateTime.Now.ToString());
	}
	
	
	public string GetTimeStamp()
	{
		// Returns an empty string when nothing is stored, which GameTimer uses to detect the first
		// run.
		return PlayerPrefs.GetString("TimeStamp");
	}
	
	public void SetTimeLife(int timeLeft)
	{
		PlayerPrefs.SetInt("TimeLeft",timeLeft);
	}
	
	public int GetTimeLife()
	{
		return PlayerPrefs.GetInt("TimeLeft",0);
	}
	
	public string GetNextLevelName(string curLevelName)
	{
		// Takes the number after the first underscore and adds one, so "level_7" gives "level_8".
		// A name lacking an underscore and an integer throws, and any other prefix is replaced by
		// level_.
		string[] nameArray=curLevelName.Split('_');

		int index=int.Parse(nameArray[1]);

		string nextLevelName="level_"+(index+1);

		return nextLevelName;
	}
	
	public void SetCurWorld(int nWorld)
	{
		PlayerPrefs.SetInt("curWorld", nWorld);
	}
	
	public int GetCurWorld()
	{
		return PlayerPrefs.GetInt("curWorld",1);
	}
	
	public void SetCurLevel(int nLevel)
	{
		PlayerPrefs.SetInt("curLevel", nLevel);
	}
	
	public int GetCurLevel()
	{
		return PlayerPrefs.GetInt("curLevel", 1);
	}
	
	public bool GetRequestVideoAd()
	{
		return this.isHasVideoAd;
	}
	
	public void RequestVideoAdBack(string result)
	{
		// Only the exact string "sucess" counts as success; any other result clears the flag.
		if(result=="sucess"){
			this.isHasVideoAd=true;
		}else{
			this.isHasVideoAd=false;
		}
	}
	
	public void  SuccessPlayVideo(string result)
	{
		if(result=="sucess"){
			this.isSucessPlayAd=true;
		}else{
			this.isSucessPlayAd=false;
		}
	}
	
	public bool GetSuccessPlayVideo()
	{
		return this.isSucessPlayAd;
	}
	
	public void SetSuccessPlayVideo(bool isSucess)
	{
		this.isSucessPlayAd=isSucess;
	}
	
	public int GetAllGetStarCount()
	{
		int allStarCount = 0;
		// Scans level_0 to level_99, summing every state except -1.
		for(int l=0;l<100;l++)
		{
			if(GetLevelState("level_"+l.ToString())!=-1){
				allStarCount+=GetLevelState("level_"+l.ToString());
			}
		}
		return allStarCount;
	}
	
	public int GetWorldUnlock(int worldId){
		
		
		return PlayerPrefs.GetInt("World"+worldId.ToString()+"Unlock",0);
		
		
	}
	
	public void SetWorldUnlock(int worldId){
		
		
		PlayerPrefs.SetInt("World"+worldId.ToString()+"Unlock",1);
		
		
	}
	
	public void SetBuyWorldId(int worldId){
		this.buyWorldId=worldId;
		
	}
	
	public int GetBuyWorldId(){
		
		return this.buyWorldId;
	}
	
	
	public int GetLevelProcess()
	{
		
		int state=0;
		// Scans from MAX_LEVEL downward and returns the highest level whose state is -1. If
		// level_12 is the highest so marked it returns 12, and if none is marked it returns 1.
		for(int l=defines.MAX_LEVEL;l>0;l--){
			state=GetLevelState("level_"+l.ToString());
			if(state==-1){
				return l;
			}
		}
		return 1;
	}
	
	public int GetItemCount(){
		return PlayerPrefs.GetInt("ItemCount",0);
	}
	
	public void SetItemCount(int count){
		PlayerPrefs.SetInt("ItemCount",count);
	}
	
	public int GetLifeMaxCount(){
		return PlayerPrefs.GetInt("GetLifeMaxCount",defines.MAX_LIFE);
	}
	
	public void SetLifeMaxCount(int count){
		PlayerPrefs.SetInt("GetLifeMaxCount",count);
	}
	
	public int GetIsInfiniteLife(){
		return PlayerPrefs.GetInt("GetIsInfiniteLife",0);
	}
	
	public void SetIsInfiniteLife(int count){
		PlayerPrefs.SetInt("GetIsInfiniteLife",count);
	}
	
	public int GetMusicOn()
	{
		return PlayerPrefs.GetInt("MusicOn",1);
	}
	
	public void SetMusicOn(int count)
	{
		PlayerPrefs.SetInt("MusicOn",count);
	}
	

	
	public void TurnOnMusic(bool isOn)
	{
		// Affects only objects present when called: every AudioListener is enabled or disabled and
		// every AudioSource volume is set to 5 or 0.
		AudioListener[] sources = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		for (int i = 0; i < sources.Length; i++) 
		{
			sources[i].enabled = isOn;
		}
		AudioSource[] soundSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		for (int i = 0; i < soundSources.Length; i++) 
		{
			if(isOn)
			{
				soundSources[i].volume = 5;
			}
			else
			{
				soundSources[i].volume = 0;
			}
		}
	}
	
	public bool GetLevelWorldLock(int level)
	{
		// Each world holds 15 levels and needs 45 stars per earlier world. Level 16 is world 2 and
		// needs 45; with 30 stars it stays locked unless World2Unlock is 1. World 1's threshold is
		// 0, so with a non-negative star total it is never locked.
		int currWorld = (level - 1)/15 + 1;
		
		int curStarCount=GetAllGetStarCount();
		
		if (curStarCount< ((currWorld - 1) * 15 * 3))
		{
			if (GetWorldUnlock(currWorld) == 1)
			{
				
				return false;
			}
			else
			{

				return true;
			}
		}
		else
		{	

			return false;
		}
	}
	
	public void GetAnnouncementData(){
		// The address comes from the PlayerPrefs key AnnouncementUrl, with a built-in fallback.
		StartCoroutine(SetAnnouncementData(PlayerPrefs.GetString("AnnouncementUrl", "http://203.0.113.10/discount.json")));
	}
	
	
	IEnumerator SetAnnouncementData(string url){
		WWW www = new WWW(url);
		
		// Yielding the WWW suspends the coroutine until the download finishes.
		yield return www;
		
		// Fields are filled only when the request reports no error; otherwise announcementData
		// keeps its previous values.
		if (string.IsNullOrEmpty(www.error))   
		{
			string jsonString = www.text;
			JsonData json = JsonMapper.ToObject(jsonString);
			announcementData.Open = (int)json[ "opendiscount"];
			announcementData.EndTime = (int)json["endtime"];	
			announcementData.ImgUrl = json["imgurl"].ToString();
			// A fresh map replaces the old one on each successful load; a duplicate id in the item
			// list makes Add throw, ending the coroutine.
			announcementData.DiscountDic = new Dictionary<int, int>();
			JsonData jsonDiscount = json["item"];
			for(int i = 0 ; i < jsonDiscount.Count ; ++i){
				JsonData diccountItem = jsonDiscount[i];
				announcementData.DiscountDic.Add((int)diccountItem["id"],(int)diccountItem["price"]);
			}
			
		}
		www.Dispose(); 
	}
	
	public void DoBilling(string index)
	{
		Debug.Log("BillId:" + index);
		// The incoming index is offset by 6 before being sent, so "1" becomes item 7; a
		// non-numeric string throws.
		int iId= int.Parse(index)+6;
		
		Debug.Log("itemId:"+ iId);
		
		//计费
		obj.Call("BuyItem", iId);
	}

	/// <summary>
	/// 计费回调
	/// </summary>
	/// <param name="args">Arguments.</param>
	public void BillingResultCallBack(string args)
	{
		Debug.Log(args+"aaa");
	
		// The callback argument is only logged; the outcome is fetched from the Java object, and a
		// result of 1 counts as success and is dispatched by payType.
		int result= obj.Call<int>("getPayResylt");
		if(result==1){

			Debug.Log("qqqq"+payType);
     		if(payType== defines.PayType.diamond){
				ShopItemControl item= payItemObj.GetComponent<ShopItemControl>();
				item.addProduct();
			}else if(payType== defines.PayType.unclockOneWorld){
				ButtonControl btn=payItemObj.GetComponent<ButtonControl>();
				btn.UnclockWorldSuccess(false);
			}else if(payType== defines.PayType.unclockAllWorld){
				ButtonControl btn=payItemObj.GetComponent<ButtonControl>();
				btn.UnclockWorldSuccess(true);
			}
		}
	}
}
