/*
 * Runs one level of a cannon-shooting game. Start finds scene objects, fills the bullet bar,
 * counts objects tagged Monster and, except on diamond levels, polls that count every second. Each
 * shot passes through CreateBullet, SetGameInPlay and UseBullet, which move the shared status in
 * Common.instance between GamePrepare and GamePlay. When monsters are gone or bullets run out,
 * LevelClear shows a board and schedules ShowCalcUI, which grades stars, takes a life on failure
 * and saves level states. Most steps are chained with Invoke, which finds methods by name string,
 * so renaming one of them silently breaks its timer.
 */
using UnityEngine;
using System.Collections;
using System.Timers;


public class GameControl : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every instance; Start overwrites it from the stored music
	/// setting.
	/// </summary>
	public static bool isMusicOn = true;

	public int star1Score;
	public int star2Score;
	public int star3Score;
	public int totalPoint;

	/// <summary>
	/// Used twice: as the number of locks drawn on the unlock board and as N in the 1-in-N chance
	/// of OpenOneLock.
	/// </summary>
	public int lockNumber = 6;
	public int bulletCount = 3;
	/// <summary>
	/// Points awarded for each unused bullet once all monsters are gone.
	/// </summary>
	private int bulletScore = 500;
	private int lockRemain;
	public UIPanel scorePanel;
	public GameObject uiRoot;
	public UISlider scoreProgressBar;

	public bool isDiamondLevel;
	public GameObject LeadObject;
	public string UnlockLevelName;

	private int getPoint;
	private int getDiamond;
	private bool levelEnd;
	private GameObject pausePanel;
	private GameObject bulletPositon;
	/// <summary>
	/// Together with mBulletCount this indexes bulletIconArray, which holds mBulletCount -
	/// useBulletCount icons; after the increment, mBulletCount - useBulletCount is the index of the
	/// last icon. With 3 bullets, the first shot makes useBulletCount 1 and removes index 2.
	/// </summary>
	private int useBulletCount;
	private UILabel bulletCountLabel;
	private int monsterCount;
	private GameObject curBullet;
	private GameObject UnlockBoard;
	private GameObject bulletIcon;
	private GameObject bulletBar;
	private ArrayList bulletIconArray;
	private int mBulletCount;
	private UILabel getScoreLabel;
	public static GameObject nguiRoot;
	private GameObject role;
	private Animator roleAnime;
	/// <summary>
	/// Static guard so the Android back key opens at most one confirmation window at a time.
	/// </summary>
	public static bool isWindowOpen = false;
	/// <summary>
	/// True while the loaded bullet is switched to the throw item; UseBullet then charges one item
	/// instead of a bullet icon.
	/// </summary>
	private bool isUsThrowBullet = false;
	private GameObject throwBulletTip;

	// Use this for initialization
	void Start () {
		isMusicOn = Common.instance.GetMusicOn() != 0;
		if(Common.instance.GetMusicOn() == 0){
			Common.instance.TurnOnMusic(false);
			isMusicOn = false;
		}
		isWindowOpen = false;
		nguiRoot = GameObject.Find ("UI Root 1");
		Common.instance.SetGameStatus (defines.MainGameStatus.GameStart);
		role = GameObject.Find ("catcannon");
		roleAnime = role.GetComponent<Animator> ();
		pausePanel = GameObject.Find ("pauseboard");
		bulletPositon = GameObject.Find ("shootPoint");
		bulletIcon = GameObject.Find ("bulletNormal");
		bulletBar = GameObject.Find ("bulletBar");
		bulletIconArray = new ArrayList ();
		// levelEnd is still false here, so addBullet only adds icons and counts bullets and
		// creates no projectile.
		for (int i=0; i<bulletCount; i++) {
			addBullet ();
		}
		monsterCount = GameObject.FindGameObjectsWithTag ("Monster").Length;

		// Status was just set to GameStart, so CreateBullet skips the reload animation for this
		// first bullet.
		CreateBullet (1.5f);
		if (!scoreProgressBar || scoreProgressBar == null)
						scoreProgressBar = GameObject.Find ("levelProcessBar").GetComponent<UISlider> ();
		LevelScoreProcessControl progressBar = scoreProgressBar.GetComponent<LevelScoreProcessControl> ();
		progressBar.setStarPositon (star1Score,star2Score,star3Score);
		Common.instance.setInUIPress (false);
		lockRemain = lockNumber;

		// Diamond levels never poll monsters; they end through LevelClear being called some other
		// way.
		if(!isDiamondLevel)
		InvokeRepeating ("CheckMonsterNum", 0.0f, 1.0f);
		// The scene name must look like level_5: a name without an underscore throws on index 1,
		// and a non-numeric part throws in int.Parse.
		string[] strArray = Application.loadedLevelName.Split('_');
		int currentLevel = int.Parse(strArray[1]);
		Common.instance.SetCurLevel(currentLevel);

		getScoreLabel = GameObject.Find ("getScoreLabel").GetComponent<UILabel> ();
		getScoreLabel.text = "0";
		if(isDiamondLevel){
			getScoreLabel.gameObject.SetActive(false);
			scoreProgressBar.gameObject.SetActive(false);
			GameObject.Find ("LevelLabel").SetActive(false);
			GameObject.Find ("BtnReplay").SetActive(false);
			GameObject.Find ("BtnItem1").SetActive(false);
		}

		// On level_5 the player receives three items once; the stored flag makes later visits
		// remove the item tip instead.
		if (Application.loadedLevelName == "level_5") {
				if (Common.instance.GetIsGivenThrowBullet () != 1) {
						Common.instance.SetItemCount (Common.instance.GetItemCount () + 3);
						Common.instance.SetIsGivenThrowBullet ();
				} else {
						GameObject obj = GameObject.Find ("TipItem");
						if (obj != null) {
								Destroy (obj);
						}
				}
		}

		Umeng.GA.StartLevel(Application.loadedLevelName);
	}

	public void Awake(){
		if(Common.instance.GetMusicOn() == 0){
			Common.instance.TurnOnMusic(false);
		}
	}

	// Update is called once per frame
	void Update () {
		// Any tap removes the lead object.
		if(Input.GetMouseButtonDown(0)&& LeadObject!=null){
			Destroy(LeadObject);
		}
		if (Application.platform == RuntimePlatform.Android) {
			
			// Back key opens a type 0 yes/no window; isWindowOpen stops a second one opening while
			// the first is up.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(isWindowOpen){
					return;
				}
				isWindowOpen = true;
				GameObject window = (GameObject)Instantiate(Resources.Load("Prefab/UI/pub_YesOrNoWindow"));
				YesOrNoWindowControl window1 = window.GetComponent<YesOrNoWindowControl>();
				window1.type = 0;
				window1.InitInfo();
			}
		}
	}

	/// <summary>
	/// monsterCount only falls here, by one for each poll that finds no Monster; starting from 3
	/// after every monster is gone, the third such poll reaches 0.
	/// </summary>
	void CheckMonsterNum(){
		if (GameObject.FindGameObjectsWithTag ("Monster").Length <= 0) {
			MonsterDie ();
		}
	}

	void MonsterDie(){
		monsterCount--;
		if(monsterCount <= 0){
			if(isDiamondLevel){
				LevelClear();
			}
			else{
			// Bullets are cleared first, then leftover bullets are cashed in one by one from 0.8
			// seconds on.
			Invoke("DeleteBullet",0.5f);
			Invoke("AddRemainBulletScore",0.8f);
			}
		}
	}
	
	/// <summary>
	/// Re-invokes itself every 0.8 seconds, consuming the last icon each time for 500 points; with
	/// 2 bullets left it adds 1000 over two steps, then calls LevelClear.
	/// </summary>
	void AddRemainBulletScore(){
		if (mBulletCount - useBulletCount > 0) {
				useBulletCount++;
				GameObject img = (GameObject)bulletIconArray [mBulletCount - useBulletCount];
				Animator anime = img.GetComponent<Animator> ();
				anime.Play ("bulletImg");
				bulletIconArray.RemoveAt (mBulletCount - useBulletCount);
				AddGetPoint (bulletScore);
				BulletIconControl btnIcon = img.GetComponent<BulletIconControl> ();
				btnIcon.playSound ();
				btnIcon.CalcScore (bulletScore);
				Invoke ("AddRemainBulletScore", 0.8f);
		}
		else {
			LevelClear();
		}
	}

	void AddGetPoint(int point){
		getPoint += point;
		// Float division: 2500 of 5000 gives a bar value of 0.5; totalPoint 0 yields Infinity or
		// NaN instead of throwing.
		float processSchedule = ((float)getPoint / (float)totalPoint);
		scoreProgressBar.value = processSchedule;
		getScoreLabel.text = getPoint.ToString();
		LevelScoreProcessControl progressBar = scoreProgressBar.GetComponent<LevelScoreProcessControl> ();
		// Stars are relit on every call once a threshold is passed; the three thresholds are
		// expected to rise from star1 to star3.
		if (getPoint >= star1Score) {
			progressBar.lightStar(1);
		}

		if (getPoint >= star2Score) {
			progressBar.lightStar(2);
		}
		
		if (getPoint >= star3Score) {
			progressBar.lightStar(3);
		}
	}

	void AddGetDiamond(int diamond){
		getDiamond += diamond;
	}
	public int GetGetedScore(){
		return getPoint;
	}

	void ShowCalcUI(){
		Common.instance.SetGameStatus (defines.MainGameStatus.GameEnd);
		// Diamond levels skip grading: collected diamonds are added to the saved total, the level
		// is marked played and the count is shown on the board's LabelNum label.
		if (isDiamondLevel) {
			GameObject diamondBoard = NGUITools.AddChild(uiRoot, (GameObject)Resources.Load("Prefab/UI/winBoardDiamond"));
			UILabel[] labels = diamondBoard.GetComponentsInChildren<UILabel>();
			Common.instance.setDiamond(Common.instance.getDiamond() + getDiamond);
			Common.instance.SetLevelDiamondPlayed(Application.loadedLevelName,1);
			for(int i=0;i<labels.Length;i++){
				if(labels[i].name == "LabelNum"){
					labels[i].text = getDiamond + "";
					break;
				}
			}
			return;
		}
		// Grading example: with thresholds 1000, 2000 and 3000, a score of 2500 gives star 2;
		// monsters still alive force star 0.
		int star = 0;
		if(monsterCount>0){
			Umeng.GA.FailLevel(Application.loadedLevelName);
		}
		else{
		if (getPoint < star1Score) {
			Umeng.GA.FailLevel(Application.loadedLevelName);
		} else if (getPoint < star2Score) {
				star = 1;
				Umeng.GA.FinishLevel (Application.loadedLevelName);
		} else if (getPoint < star3Score) {
				star = 2;
				Umeng.GA.FinishLevel (Application.loadedLevelName);
		} else {
				star = 3;
				Umeng.GA.FinishLevel (Application.loadedLevelName);
		}
		}
		
		GameObject calcBoard;
		if (star > 0) {
				calcBoard = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/LevelClearLayerNew"));
		} else {
			calcBoard = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/LoseBoard"));
		}
		Animator tempAnime = calcBoard.GetComponentInChildren<Animator>();
		LevelClearControl levelCtrl = calcBoard.GetComponentInChildren<LevelClearControl>();
		// A failed level costs one life unless the infinite-life flag equals 1.
		if(monsterCount>0){
			levelCtrl.playLoseSound();
			if(Common.instance.GetIsInfiniteLife() != 1){
			Common.instance.setLife(Common.instance.getLife() - 1);
			}
		}
		else{
			if (getPoint < star1Score) {
				levelCtrl.playLoseSound();
				if(Common.instance.GetIsInfiniteLife() != 1){
				Common.instance.setLife(Common.instance.getLife() - 1);
				}
			} else if (getPoint < star2Score) {
				tempAnime.Play ("winBoard_1star");
				levelCtrl.playWinSound();
				star = 1;
			} else if (getPoint < star3Score) {
				tempAnime.Play ("winBoard_2star");
				levelCtrl.playWinSound();
				star = 2;
			} else {
				tempAnime.Play ("winBoard_3star");
				levelCtrl.playThreeStarWinSound();
				star = 3;
			}
	}
		// On any win, a next level with state 0 gets the unlock effect and state -1, and
		// UnlockLevelName, when not empty, is set to -1 as well.
		if (star > 0) {
			string nextLevelName = Common.instance.GetNextLevelName(Application.loadedLevelName);
			if(Common.instance.GetLevelState(nextLevelName) == 0){
			Common.instance.SetLevelUnlockEffect(nextLevelName,1);
			Common.instance.SetlevelState(nextLevelName,-1);
			}
			if(UnlockLevelName != string.Empty){
				Common.instance.SetlevelState(UnlockLevelName,-1);
			}
		}
		// Saves the star count only when it is not below the stored value for this level.
		if(star!=0 && star >= Common.instance.GetLevelState(Application.loadedLevelName)){
		Common.instance.SetlevelState(Application.loadedLevelName,star);
	   }
	}

	/// <summary>
	/// levelEnd makes repeated calls show the board only once. The result screen is scheduled only
	/// when monsters are gone or on a diamond level; otherwise the player sees EnsureWindow, and
	/// addBullet later clears levelEnd and reloads.
	/// </summary>
	void LevelClear(){
		if (!levelEnd) {
						showLevelClear ();
						levelEnd = true;
			if(monsterCount<=0 || isDiamondLevel){
				Invoke ("DeleteBullet",0.1f);
				Invoke ("ShowCalcUI", 2.2f);
			}
				}
	}

	void DeleteBullet(){
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		foreach(GameObject bullet in bullets){
			Destroy(bullet);
		}
	}

	void PauseGame(){
		pausePanel.SetActive (true);
	}
	/// <summary>
	/// Fired shot: removes the last bullet icon, or, for the throw item, takes one item and hides
	/// UseItem; the flag is then cleared and the bullet is marked as flying.
	/// </summary>
	void UseBullet(){
		if (!isUsThrowBullet) {
						useBulletCount++;
						GameObject b = (GameObject)bulletIconArray [mBulletCount - useBulletCount];
						Destroy (b);
						bulletIconArray.RemoveAt (mBulletCount - useBulletCount);
				} 
		if (isUsThrowBullet) {
				Common.instance.SetItemCount(Common.instance.GetItemCount()-1);
				GameObject temp = uiRoot.transform.Find("UseItem").gameObject;
				if(temp!=null){
				temp.SetActive(false);
				}
		}

		isUsThrowBullet = false;
		Common.instance.setBulletFly (true);
	}
	/// <summary>
	/// Reload step: status becomes GamePrepare and the new bullet stays hidden until SetGameInPlay
	/// runs after delayTime. With no bullets left it calls LevelClear after 2 seconds.
	/// </summary>
	void CreateBullet(float delayTime){
		if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
		roleAnime.Play("CannonAnm_bullet1");
		Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
		if (!isUsThrowBullet) {
				Destroy (throwBulletTip);
		}
		Common.instance.setBulletFly (false);
		if (useBulletCount < mBulletCount) {
						GameObject bullet = (GameObject)Instantiate (Resources.Load ("Prefab/Bullet"));
						bullet.transform.position = bulletPositon.transform.position;
						bullet.transform.parent = bulletPositon.transform;
						curBullet = bullet;
						curBullet.SetActive (false);
						Invoke ("SetGameInPlay", delayTime);

				} else {
			Invoke("LevelClear",2.0f);
				}
	}
	/// <summary>
	/// Shows the loaded bullet and returns control to aiming by setting GamePlay.
	/// </summary>
	void SetGameInPlay(){
		curBullet.SetActive (true);
		Common.instance.SetGameStatus (defines.MainGameStatus.GamePlay);
		Common.instance.setInUIPress (false);
	}

	void openShop(){
		NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/ShopWindow"));
	}

	void openUnlockBoard(){
		UnlockBoard = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/UnLockLevelBoard"));
		UnlockBoardControl unLockCtrl = UnlockBoard.GetComponent<UnlockBoardControl>();
		unLockCtrl.addLock (lockNumber);
	}
	void showLevelClear(){
		// Missing stars or surviving monsters on a normal level show EnsureWindow; otherwise the
		// levelClear board is shown.
		if((monsterCount>0 || getPoint < star1Score) && !isDiamondLevel){
				NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/EnsureWindow"));
		}
		else{
		UnlockBoard = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/levelClear"));
				}
	}

	void GameLose(){
		UnlockBoard = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/levelLose"));
		Invoke ("ShowCalcUI", 2.2f);
	}

	void openAddBulletBoard(){
		NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/EnsureWindow"));
	}

	/// <summary>
	/// If the level had ended for lack of bullets, an added bullet reopens play with a reload after
	/// 0.2 seconds.
	/// </summary>
	void addBullet(){
		addBulletPic ();
		mBulletCount++;
		if (levelEnd) {
			CreateBullet(0.2f);
			levelEnd = false;
		}
	}

	void addBulletPic(){
		GameObject img = (GameObject)Instantiate (Resources.Load ("Prefab/UI/bulletImg"));
		img.transform.parent = bulletBar.transform;
		// Icons are spaced 37 units apart from x = -115; the fourth icon (mBulletCount 3) sits at
		// -4.
		img.transform.localPosition = new Vector2 (-115+mBulletCount*37,0);
		img.transform.localScale = Vector3.one;
		bulletIconArray.Add (img);
	}
	

	void OpenOneLock(){
		// Random.Range on ints excludes the maximum, so with lockNumber 6 this hits 0 with chance
		// 1/6; otherwise lockRemain falls, and the level unlocks on the sixth call at the latest.
		if (Random.Range (0, lockNumber) == 0) {
			Destroy(UnlockBoard);
			DestroyAllDiamond();
			Common.instance.SetLevelLock(Application.loadedLevelName,0);
			GameObject unlockEffect = (GameObject)Instantiate(Resources.Load("Prefab/UI/unlockEffects"));
			unlockEffect.transform.parent = GameObject.Find("Panel").transform;
			unlockEffect.transform.position = GameObject.Find("Panel").transform.position;
			unlockEffect.transform.localScale = Vector3.one;
			return;
		}
		lockRemain--;
		if (lockRemain <= 0) {
			Destroy(UnlockBoard);
			DestroyAllDiamond();
			Common.instance.SetLevelLock(Application.loadedLevelName,0);
			GameObject unlockEffect = (GameObject)Instantiate(Resources.Load("Prefab/UI/unlockEffects"));
			unlockEffect.transform.parent = GameObject.Find("Panel").transform;
			unlockEffect.transform.position = GameObject.Find("Panel").transform.position;
			unlockEffect.transform.localScale = Vector3.one;
		}
	}
	
	void DestroyAllDiamond()
	{
		GameObject[] diamonds = GameObject.FindGameObjectsWithTag("RewardDiamond");
		foreach(GameObject diamond in diamonds){
			Destroy(diamond);
		}
	}

	void backSelectLevel(){

		Application.LoadLevel ("LevelSelectScene");
	}

	/// <summary>
	/// Toggles the throw item for the loaded bullet and does nothing while a bullet is flying.
	/// Switching either way hides the bullet and re-enables play after 1 second. The item count
	/// drops only in UseBullet when the shot fires; with no items a buy window opens.
	/// </summary>
	void UseThrowBullet(){
		Common.instance.setInUIPress (false);
		if (Common.instance.getBulletFly ())
			return;
		if (isUsThrowBullet) {
			isUsThrowBullet = false;
			if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
			roleAnime.Play("CannonAnm_bullet1");
			Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
			BulletControl bulletCtrl = curBullet.GetComponent<BulletControl>();
			bulletCtrl.SetNormalBullet();
			curBullet.SetActive(false);
			Invoke ("SetGameInPlay", 1.0f);
			Destroy (throwBulletTip);
			GameObject temp = uiRoot.transform.Find("UseItem").gameObject;
			if(temp!=null){
			temp.SetActive(false);
			}
		} else if (Common.instance.GetItemCount() > 0) {
						if(Common.instance.GetGameStatus()!=defines.MainGameStatus.GameStart)
							roleAnime.Play ("CannonAnm_bullet2");
						Common.instance.SetGameStatus(defines.MainGameStatus.GamePrepare);
						BulletControl bulletCtrl = curBullet.GetComponent<BulletControl>();
						bulletCtrl.SetThrowBullet();
						Invoke ("SetGameInPlay", 1.0f);
						curBullet.SetActive (false);
						isUsThrowBullet = true;
						Destroy (throwBulletTip);
						throwBulletTip = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/ItemTip"));
						throwBulletTip.transform.localPosition = new Vector2 (0, 200);
						GameObject temp = uiRoot.transform.Find("UseItem").gameObject;
						if(temp!=null){
							temp.SetActive(true);
						}
				} else {
			isWindowOpen = true;
						GameObject window = NGUITools.AddChild (uiRoot, (GameObject)Resources.Load ("Prefab/UI/pub_EnsureWindow"));
						EndureWindowControl window1 = window.GetComponent<EndureWindowControl>();
						window1.type = defines.EndureWindowType.EndureWindow_BuyItem;
				}
	}
}
