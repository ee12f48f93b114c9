/*
 * Sets up a level button from its stored level state: 0 locks it, 1 to 3 light that many stars,
 * and 3 also shows the perfect mark. Clicking checks the diamond-level rules, the world lock and
 * the lives, then sets the level's lock value to 1 and loads the scene named "level_" plus the
 * level number.
 */
using UnityEngine;

public class SelectLevelBtnControl : MonoBehaviour {
	public int world;
	public int level;

	public UILabel btnLabel;
	public UISprite btnLock;
	public GameObject btnBack;

	public GameObject starContainor;

	public GameObject star1;

	public GameObject star2;

	public GameObject star3;

	public GameObject btnPerfect;

	public bool isDiamondLevel = false;
	public GameObject diamondObject;

	bool worldLock = false;
	int levelState;

	string levelName;

	// Use this for initialization
	void Start () {

		levelName = "level_" + level;
		levelState = Common.instance.GetLevelState(levelName);

		// A diamond level that has already been played is shown locked and loses its diamond
		// object.
		if(Common.instance.GetLevelDiamondPlayed(levelName) == 1)
		{
			levelState = 0;
			Destroy(diamondObject);
		}
			

		UIEventListener.Get(this.gameObject).onClick = this.ButtonClick;
		btnLabel.text = level.ToString();

		// State -1 keeps level 1 playable before any clear; showGetStar gives it no stars and no
		// lock.
		if(level == 1 && levelState == 0)
		{
			levelState = -1;
		}
		
		showGetStar();

		if(levelState == 3)
		{
			btnPerfect.SetActive(true);
		}

	}

	void ButtonClick(GameObject button)
	{

		if(isDiamondLevel)
		{
			if(Common.instance.GetLevelDiamondPlayed(levelName) == 1)
			{

				GameObject yesOrNoBorld = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
				label.text = "钻石已被挖空。";
	
				return;
			}else if(levelState == 0)
			{
				GameObject yesOrNoBorld = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
				label.text = "通关本幕，可开启钻石奖励关。";
				
				return;
			}
		}

		if(Common.instance.GetLevelWorldLock(level))
		{
			worldLock = true;

		}else
		{
			worldLock = false;
		}

		Animator anim = this.GetComponentInChildren<Animator>();
		// Locked or world-locked levels only play the lock animation, and diamond levels ignore
		// the world lock.
		if(levelState == 0 || (worldLock && !isDiamondLevel))
		{
			anim.Play("ls_Btnlock");
		}else
		{

			// Without infinite life, having no lives shows a message and opens the shop window
			// instead of starting the level.
			if(Common.instance.GetIsInfiniteLife()!=1 && Common.instance.getLife() < 1)
			{
				
				GameObject yesOrNoBorld = NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/UI/pub_InfoWindow"));
				UILabel label = yesOrNoBorld.GetComponentInChildren<UILabel>();
				label.text = "体力不足!";
				
				
				NGUITools.AddChild(GameObject.Find("Panel"),(GameObject)Resources.Load("Prefab/UI/ShopWindow"));

				
				return;
			}
			Debug.Log("NGUI button name :" + levelName);
			Common.instance.SetLevelLock(levelName,1);

			// Loads the scene after 0.6 s and repeats every second for as long as this object
			// exists.
			InvokeRepeating("StartLevel",0.6f,1.0f);
			
			
			
		}
	}

	void StartLevel()
	{
		Application.LoadLevel(levelName);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Hides the stars, the number and the background sprite, leaving the lock icon visible.
	/// </summary>
	void lockLevel()
	{
		btnLock.gameObject.SetActive(true);
		btnLabel.gameObject.SetActive(false);
		UISprite spr = btnBack.GetComponent<UISprite>();
		spr.enabled = false;
		starContainor.SetActive(false);
	}
	
	void showGetStar()
	{
		switch(levelState)
		{
		case 0:
			lockLevel();
			break;
		case 1:
			star1.SetActive(true);
			break;
		case 2:
			star1.SetActive(true);
			star2.SetActive(true);
			break;
		case 3:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			break;

		default:
			break;
		}
		
	}
}
