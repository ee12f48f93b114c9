// The scenes and prefabs the engine would load, built with the objects and src/ components their scripts look up:
// "start", "LevelSelectScene" and "level_1". The example runs on them, and the tests build theirs with them.
using UnityEngine;

/// <summary>
/// Builds the three scenes the game loads by name, "start", "LevelSelectScene" and "level_1", and
/// the prefabs their scripts instantiate, setting the fields of the src/ components to child
/// objects as the editor would. Register ties each name to its builder, so it has to run before the
/// first scene is loaded. The builders share a few helpers: Make, Add and Button create named
/// children, Cameras gives the tagged main camera and a UI root whose "Panel" the builders fill,
/// and Host.Prefab registers an object as the prefab for a Resources path. Objects carry the names
/// that scripts and Program look up, so renaming one breaks the GameObject.Find that looks for it.
/// </summary>
public static class Scenes
{
	// ButtonControl's button types
	public const int ReplayBtn = 0, HomeBtn = 1, NextBtn = 2, StartGameBtn = 3, ShopLife = 7, ShopDiamond = 8, CloseObj = 9, UnlockWorld = 10,
		UnlockWorldAll = 11, UseThrowBullet = 12, Announcement = 13, AnnouncementBuy = 14, EndReplayBtn = 15, EndHome = 16,
		CloseAddBullet = 17, DiamondLevelHome = 18, EndLoseReplayBtn = 19;

	/// <summary>
	/// Program calls this before Application.LoadLevel("start").
	/// </summary>
	public static void Register()
	{
		Host.Scene("start", BuildStart);
		Host.Scene("LevelSelectScene", BuildLevelSelect);
		Host.Scene("level_1", BuildLevel);
	}

	/// <summary>A new object, at its parent's origin when it has one.</summary>
	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// This is set after parenting, so a child lands on its parent's origin. For a root, local
		// and world positions are the same, so the object sits at the world origin.
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>The root of the prefab at a Resources path, named after the path's last part.</summary>
	static GameObject PrefabRoot(string path) { return Make(path.Substring(path.LastIndexOf('/') + 1)); }

	/// <summary>
	/// Makes a child called name under parent and returns the component added to it, so chains such
	/// as Add&lt;UILabel&gt;(...).gameObject reach the new object.
	/// </summary>
	public static T Add<T>(string name, GameObject parent) where T : Component { return Make(name, parent).AddComponent<T>(); }

	/// <summary>
	/// The button field points back at the button's own object. closeObj stays null unless a window
	/// passes itself, as the announcement, unlock and ensure windows do.
	/// </summary>
	public static ButtonControl Button(string name, GameObject parent, int type, GameObject closeObj = null)
	{
		ButtonControl b = Add<ButtonControl>(name, parent);
		b.button = b.gameObject;
		b.buttonType = type;
		b.closeObj = closeObj;
		return b;
	}

	/// <summary>The main camera (orthographic size 5 at z -10), and the UI root with its "Camera" and "Panel".</summary>
	static GameObject Cameras(string uiRootName)
	{
		GameObject main = Make("Main Camera");
		// The tag is what Camera.main looks for. BuildLevel later finds this object by its name to
		// add GameControl.
		main.tag = "MainCamera";
		// With the stub camera's default orthographicSize of 5, the view spans 10 units vertically
		// around the origin. The level's cannon at y -3 and its monster at y 1 both fall inside
		// it.
		main.transform.position = new Vector3(0, 0, -10);
		main.AddComponent<Camera>();
		main.AddComponent<AudioListener>();
		main.AddComponent<AudioSource>();
		GameObject root = Make(uiRootName);
		// The UI camera is not tagged MainCamera, so Camera.main never picks it.
		Add<UICamera>("Camera", root).gameObject.AddComponent<Camera>().orthographicSize = 1;
		Add<UIPanel>("Panel", root);
		// Callers reach the panel with transform.Find("Panel"), so that child name has to stay.
		return root;
	}

	static void CurrencyLabels(GameObject panel)
	{
		// LifeLabel keeps the default type, while DiamondLabel below gets type 1. Each also gets a
		// UILabel.
		Add<CurrenyLabelControl>("LifeLabel", panel).gameObject.AddComponent<UILabel>();
		Add<CurrenyLabelControl>("DiamondLabel", panel).type = 1;
		// The assignment ends the chain that returned the CurrenyLabelControl, so the object is
		// looked up again by name to add its UILabel.
		GameObject.Find("DiamondLabel").AddComponent<UILabel>();
		Add<UILabel>("LifeTimerLabel", panel).gameObject.AddComponent<LifeTimerLabelControl>();
	}

	/// <summary>Prefab/UI/pub_InfoWindow: a label and its close button.</summary>
	static void InfoWindow()
	{
		GameObject info = Make("pub_InfoWindow");
		Add<UILabel>("Label", info);
		// CloseObject is the window root itself, not just the button.
		Add<CloseButtonControl>("BtnClose", info).CloseObject = info;
		Host.Prefab("Prefab/UI/pub_InfoWindow", info);
	}

	/// <summary>A YesOrNoWindowControl window with its three labels and two buttons.</summary>
	static void YesOrNoWindow(string path)
	{
		// The root is named after the path's last part: "Prefab/UI/pub_YesOrNoWindowNew" gives
		// "pub_YesOrNoWindowNew". A path without a slash keeps its whole name, since LastIndexOf
		// returns -1 and the substring starts at 0.
		GameObject root = PrefabRoot(path);
		YesOrNoWindowControl w = root.AddComponent<YesOrNoWindowControl>();
		w.infoDesc = Add<UILabel>("info", root);
		w.yesBtn = Make("yes", root);
		w.noBtn = Make("no", root);
		// The yes and no labels hang under their buttons, while info sits directly under the root.
		w.yesDesc = Add<UILabel>("yesLabel", w.yesBtn);
		w.noDesc = Add<UILabel>("noLabel", w.noBtn);
		w.closeObj = root;
		Host.Prefab(path, root);
	}

	/// <summary>Prefab/UI/ShopWindow: two tabs, a close button, a life item bought with 10 diamonds, 60 diamonds for
	/// RMB 6 and a video ad item.</summary>
	static void ShopWindow()
	{
		GameObject root = Make("ShopWindow");
		ShopUIControl shop = root.AddComponent<ShopUIControl>();
		shop.ShopBorld = root;
		shop.closeButton = Make("close", root);
		shop.tab1 = Add<UIToggle>("tab1", root);
		// Only the first tab starts selected.
		shop.tab1.value = true;
		shop.tab2 = Add<UIToggle>("tab2", root);
		// The items have ids 1, 4 and 9. Life costs 10 diamonds for 5 lives, and diamonds cost 6
		// RMB for 60. The ad item has zero costs and amounts, and its types stay 0.
		ShopItemControl life = Item("lifeItem", root, 1, (int)defines.CurrencyType.diamond, 10, (int)defines.CurrencyType.life, 5);
		life.tipString = "购买成功";
		ShopItemControl diamond = Item("diamondItem", root, 4, (int)defines.CurrencyType.RMB, 6, (int)defines.CurrencyType.diamond, 60);
		diamond.billIndex = "001";
		ShopItemControl ad = Item("adItem", root, 9, 0, 0, 0, 0);
		ad.isAd = true;
		ad.adIcon = Make("adIcon", ad.gameObject);
		Host.Prefab("Prefab/UI/ShopWindow", root);
	}

	public static ShopItemControl Item(string name, GameObject parent, int itemId, int costType, int costNum, int buyType, int buyNum)
	{
		ShopItemControl item = Add<ShopItemControl>(name, parent);
		item.itemId = itemId;
		item.costType = costType;
		item.costNum = costNum;
		item.buyType = buyType;
		item.buyNum = buyNum;
		item.priceLabel = Add<UILabel>("priceLabel", item.gameObject);
		// The price label starts with the cost as text, for example "10" for the life item and "0"
		// for the ad item.
		item.priceLabel.text = costNum.ToString();
		return item;
	}

	/// <summary>The start page: StartPageControl with its buttons, the story and the start animation; the help window
	/// closes with its close button.</summary>
	public static void BuildStart()
	{
		GameObject panel = Cameras("UI Root").transform.Find("Panel").gameObject;
		StartPageControl page = Add<StartPageControl>("StartPage", panel);
		page.musicBtn = Add<UISprite>("BtnMusic", panel).gameObject;
		page.musicBtn.GetComponent<UISprite>().spriteName = "stBtnMusic";
		page.moreBtn = Make("BtnMore", panel);
		// Only the start button is a ButtonControl, of type StartGameBtn. Program sends it OnClick
		// directly.
		page.startBtn = Button("BtnStart", panel, StartGameBtn).gameObject;
		page.configBtn = Make("BtnConfig", panel);
		page.moreGameBtn = Make("BtnMoreGame", panel);
		page.skipStoryBtn = Make("BtnSkip", panel);
		// The skip button and the story start inactive. Program takes the story as played once
		// GameObject.Find("Story") no longer finds it.
		page.skipStoryBtn.SetActive(false);
		page.storyObject = Add<Animator>("Story", panel).gameObject;
		page.storyObject.SetActive(false);
		page.startObject = Add<Animator>("StartAnime", panel).gameObject;
		// UmengManager is a root object of its own, outside the UI root.
		Make("UmengManager").AddComponent<UmengManager>();
		YesOrNoWindow("Prefab/UI/pub_YesOrNoWindowNew");
		GameObject help = Make("Help");
		Add<CloseButtonControl>("BtnClose", help).CloseObject = help;
		Host.Prefab("Prefab/UI/Help", help);
	}

	/// <summary>The level select: the page, buttons for levels 1 and 2 in the scroll view, the role marker, the lock
	/// of world 2, shop buttons, currency labels and the Unity Ads button; the announcement and unlock panels close with
	/// their close buttons.</summary>
	public static void BuildLevelSelect()
	{
		GameObject panel = Cameras("UI Root").transform.Find("Panel").gameObject;
		SelectLevelPageControl page = Add<SelectLevelPageControl>("SelectLevelPage", panel);
		page.hasAdIcon = Make("AdIcon", panel);
		page.announcementBtn = Button("BtnAnnouncement", panel, Announcement).gameObject;
		// RemainDays hangs under the announcement button. Program reads its text after opening the
		// announcement, and reads the texture of the prefab's "Image" sprite.
		page.remainDaysLabel = Add<UILabel>("RemainDays", page.announcementBtn);
		page.scoreView = Add<UIScrollView>("ScrollView", panel);
		// The scroll view also carries a UIPanel, kept as scorePanel, and
		// SelectLevelScrollViewControl. The level buttons become its children.
		page.scorePanel = page.scoreView.gameObject.AddComponent<UIPanel>();
		page.scoreView.gameObject.AddComponent<SelectLevelScrollViewControl>();
		// Levels 1 and 2 sit at local x 100 and 200 and are named "slBtn1_1" and "slBtn1_2".
		for (int level = 1; level <= 2; level++) LevelButton(page.scoreView.gameObject, level, new Vector2(level * 100, 0));
		RoleMapControl role = Add<RoleMapControl>("Role", panel);
		role.scrollMap = page.scoreView.gameObject;
		role.lightCircle = Make("LightCircle", panel);
		// Only world 2 gets a lock, which asks for 45 stars.
		WorldLock(panel, 2);
		Button("BtnShopLife", panel, ShopLife);
		Button("BtnShopDiamond", panel, ShopDiamond);
		CurrencyLabels(panel);
		Add<UnityAdsControl>("UnityAds", panel).button = Make("BtnUnityAds", panel);
		InfoWindow();
		ShopWindow();
		GameObject anno = Make("Announcement");
		AnnouncementControl announcement = anno.AddComponent<AnnouncementControl>();
		announcement.announcementImg = Add<UI2DSprite>("Image", anno).gameObject;
		// Both announcement buttons take the announcement root as closeObj, as the three unlock
		// buttons do with theirs.
		Button("BtnBuy", anno, AnnouncementBuy, anno);
		Button("BtnClose", anno, CloseObj, anno);
		Host.Prefab("Prefab/UI/Announcement", anno);
		GameObject unlock = Make("UnlockPanel");
		Button("BtnUnlockWorld", unlock, UnlockWorld, unlock);
		Button("BtnUnlockAll", unlock, UnlockWorldAll, unlock);
		Button("BtnClose", unlock, CloseObj, unlock);
		Host.Prefab("Prefab/UI/UnlockPanel", unlock);
	}

	/// <summary>"worldlockN": WorldLockControl asking for all three stars of the worlds before it.</summary>
	public static WorldLockControl WorldLock(GameObject parent, int world)
	{
		WorldLockControl worldLock = Add<WorldLockControl>("worldlock" + world, parent);
		worldLock.worldId = world;
		// Three stars for each of the 15 levels in every earlier world: world 2 needs (2 - 1) x 45
		// = 45, and world 3 would need 90.
		worldLock.unlockNum = (world - 1) * 45;
		worldLock.unlockStarLabel = Add<UILabel>("starLabel", worldLock.gameObject);
		worldLock.unlockBtn = Make("unlockBtn", worldLock.gameObject);
		worldLock.cloud = Add<Animator>("cloud", worldLock.gameObject).gameObject;
		worldLock.lockItem = Add<Animator>("lockItem", worldLock.gameObject).gameObject;
		// The lock's Animator is disabled, so under the stub Animator its normalizedTime stays at
		// 0 until it is enabled.
		worldLock.lockItem.GetComponent<Animator>().enabled = false;
		return worldLock;
	}

	/// <summary>"slBtnW_N": SelectLevelBtnControl with its label, lock, back, stars and perfect mark.</summary>
	public static SelectLevelBtnControl LevelButton(GameObject parent, int level, Vector2 position)
	{
		// Fifteen levels make a world: levels 1 to 15 give world 1, and level 16 gives (16 - 1) /
		// 15 + 1 = 2.
		int world = (level - 1) / 15 + 1;
		// Level 1 becomes "slBtn1_1", the name Program clicks.
		SelectLevelBtnControl b = Add<SelectLevelBtnControl>("slBtn" + world + "_" + level, parent);
		GameObject go = b.gameObject;
		// The position is set after Make has zeroed it.
		go.transform.localPosition = position;
		go.AddComponent<Animator>();
		b.world = world;
		b.level = level;
		b.btnLabel = Add<UILabel>("label", go);
		b.btnLock = Add<UISprite>("lock", go);
		b.btnLock.gameObject.SetActive(false);
		b.btnBack = Add<UISprite>("back", go).gameObject;
		b.starContainor = Make("stars", go);
		b.star1 = Make("star1", b.starContainor);
		b.star2 = Make("star2", b.starContainor);
		b.star3 = Make("star3", b.starContainor);
		b.btnPerfect = Make("perfect", go);
		// The stars and the perfect mark start hidden, like the lock above.
		foreach (GameObject off in new GameObject[] { b.star1, b.star2, b.star3, b.btnPerfect }) off.SetActive(false);
		return b;
	}

	/// <summary>level_1: GameControl on the main camera with three bullets and stars at 500, 1500 and 2000 points,
	/// the cannon, the HUD and one monster worth 1000.</summary>
	public static void BuildLevel()
	{
		GameObject root = Cameras("UI Root 1");
		GameObject panel = root.transform.Find("Panel").gameObject;
		// The main camera is found by the name Cameras gave it, so Cameras has to run first.
		GameControl game = GameObject.Find("Main Camera").AddComponent<GameControl>();
		// The star scores are 500, 1500 and 2000, with 2000 as totalPoint. The single monster's
		// 1000 lies between the first and second star.
		game.star1Score = 500;
		game.star2Score = 1500;
		game.star3Score = 2000;
		game.totalPoint = 2000;
		game.uiRoot = root;
		GameObject cannon = Make("catcannon");
		cannon.transform.position = new Vector2(-5, -3);
		cannon.AddComponent<Animator>();
		GunControl gun = cannon.AddComponent<GunControl>();
		gun.arrowLine = Make("arrowLine", cannon);
		Make("shootPoint", cannon);
		Make("pauseboard", panel);
		Make("bulletNormal", panel);
		Make("bulletBar", panel);
		LevelScoreProcessControl bar = Add<LevelScoreProcessControl>("levelProcessBar", panel);
		bar.gameObject.AddComponent<UISlider>();
		bar.star1 = Add<Animator>("star1", bar.gameObject).gameObject;
		bar.star2 = Add<Animator>("star2", bar.gameObject).gameObject;
		bar.star3 = Add<Animator>("star3", bar.gameObject).gameObject;
		// getScoreLabel is the label that Program's Print reads.
		Add<UILabel>("getScoreLabel", panel);
		Add<UILabel>("LevelLabel", panel).gameObject.AddComponent<LevelLabelControl>();
		Button("BtnReplay", panel, ReplayBtn);
		Button("BtnHome", panel, HomeBtn);
		// BtnItem1 is found by name right after Button creates it, so its ItemBtnControl gets the
		// itemNum label made under it.
		Button("BtnItem1", panel, UseThrowBullet).gameObject.AddComponent<ItemBtnControl>().itemNum = Add<UILabel>("itemNum", GameObject.Find("BtnItem1"));
		// UseItem hangs under the UI root, not the Panel, and starts inactive.
		Make("UseItem", root).SetActive(false);
		CurrencyLabels(panel);
		GameObject monster = Make("monster");
		monster.tag = "Monster";
		monster.transform.position = new Vector2(4, 1);
		monster.AddComponent<Collider2D>();
		// Program aims at this position (4, 1). It delivers the hit by sending OnCollisionEnter2D
		// to both the bullet and this object.
		monster.AddComponent<ScoreControl>().hitScore = 1000;
		LevelPrefabs();
	}

	static void LevelPrefabs()
	{
		GameObject bullet = Make("Bullet");
		// After firing, Program finds the bullet through this tag with FindWithTag.
		bullet.tag = "Bullet";
		bullet.AddComponent<SpriteRenderer>();
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<Collider2D>();
		bullet.AddComponent<AudioSource>();
		BulletControl bc = bullet.AddComponent<BulletControl>();
		bc.VelocityLength = 20;
		bc.sndPlayerShoot = new AudioClip { name = "shoot" };
		bc.normalBullet = new Texture2D(32, 32);
		bc.throwBullet = new Texture2D(40, 40);
		Host.Prefab("Prefab/Bullet", bullet);
		GameObject icon = Make("bulletImg");
		icon.AddComponent<Animator>();
		icon.AddComponent<BulletIconControl>().starSound = new AudioClip { name = "star" };
		Host.Prefab("Prefab/UI/bulletImg", icon);
		GameObject score = Make("scoreObj");
		score.AddComponent<Animator>();
		score.AddComponent<ScoreAnimeControl>();
		Add<UILabel>("Label", score);
		Host.Prefab("Prefab/scoreObj", score);
		GameObject diamond = Make("RewardDiamond");
		diamond.tag = "RewardDiamond";
		Add<UILabel>("Label", diamond);
		Host.Prefab("Prefab/UI/RewardDiamond", diamond);
		// The win board gets the Next and EndReplay buttons, and the lose board gets EndLoseReplay
		// and EndHome. Both use the layout from Board.
		Board("Prefab/UI/LevelClearLayerNew", NextBtn, EndReplayBtn);
		Board("Prefab/UI/LoseBoard", EndLoseReplayBtn, EndHome);
		GameObject diamondBoard = Make("winBoardDiamond");
		Add<UILabel>("LabelNum", diamondBoard);
		Button("BtnDiamondHome", diamondBoard, DiamondLevelHome);
		Host.Prefab("Prefab/UI/winBoardDiamond", diamondBoard);
		GameObject ensure = Make("EnsureWindow");
		// One bullet costs 10 diamonds. The buy item and the close button both take the
		// EnsureWindow as closeObj.
		ShopItemControl buy = Item("BtnBuyBullet", ensure, 20, (int)defines.CurrencyType.diamond, 10, (int)defines.CurrencyType.bullet, 1);
		buy.closeObj = ensure;
		Button("BtnClose", ensure, CloseAddBullet, ensure);
		Host.Prefab("Prefab/UI/EnsureWindow", ensure);
		GameObject buyItem = Make("pub_EnsureWindow");
		EndureWindowControl endure = buyItem.AddComponent<EndureWindowControl>();
		endure.button = Make("BtnBuy", buyItem);
		Add<CloseButtonControl>("BtnClose", buyItem).CloseObject = buyItem;
		Host.Prefab("Prefab/UI/pub_EnsureWindow", buyItem);
		YesOrNoWindow("Prefab/UI/pub_YesOrNoWindow");
		YesOrNoWindow("Prefab/UI/pub_ReplayWindow");
		// The level builds its own info and shop window prefabs under the same paths the level
		// select uses.
		InfoWindow();
		ShopWindow();
		GameObject unlockBoard = Make("UnLockLevelBoard");
		unlockBoard.AddComponent<UnlockBoardControl>().lockBG = Make("lockBG", unlockBoard);
		Host.Prefab("Prefab/UI/UnLockLevelBoard", unlockBoard);
		OneShot<AnimeOnce>("Prefab/UI/unlockEffects");
		GameObject lockItem = Make("lockItem");
		lockItem.AddComponent<Animator>();
		lockItem.AddComponent<UnlockBtnControl>();
		Host.Prefab("Prefab/UI/lockItem", lockItem);
		OneShot<BombAnimeControl>("Prefab/sugarbom");
		OneShot<UnlockAnimeOnce>("Prefab/UI/useLife");
		Particle("Prefab/Particle/starParticle");
		Particle("Prefab/Particle/ParticleDieOrange");
	}

	/// <summary>An animation that removes its object once it has played.</summary>
	static void OneShot<T>(string path) where T : Component
	{
		// Each one-shot prefab gets an Animator and one component of type T. Only T differs
		// between them.
		GameObject go = PrefabRoot(path);
		go.AddComponent<Animator>();
		go.AddComponent<T>();
		Host.Prefab(path, go);
	}

	/// <summary>A particle system drawn on the "Effect" sorting layer, order 10.</summary>
	static void Particle(string path)
	{
		GameObject go = PrefabRoot(path);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>();
		// The "Effect" layer and order 10 are set on ParticleSortingLayerFix, which sits beside a
		// ParticleSystem and a plain Renderer.
		ParticleSortingLayerFix fix = go.AddComponent<ParticleSortingLayerFix>();
		fix.particleSortingLayerName = "Effect";
		fix.particleSortingOrder = 10;
		Host.Prefab(path, go);
	}

	/// <summary>A results board: its animation, LevelClearControl with the level name, the score label and two
	/// buttons.</summary>
	static void Board(string path, int firstButton, int secondButton)
	{
		// The root is named from the path, so the win board's instance appears as
		// "LevelClearLayerNew(Clone)", the name Program looks for.
		GameObject board = PrefabRoot(path);
		board.AddComponent<Animator>();
		LevelClearControl clear = board.AddComponent<LevelClearControl>();
		clear.levelNameLabel = Add<UILabel>("LevelName", board);
		// The four clips carry distinct names, so the clips played can be told apart.
		clear.starSound = new AudioClip { name = "starSound" };
		clear.winSound = new AudioClip { name = "winSound" };
		clear.loseSound = new AudioClip { name = "loseSound" };
		clear.win3StarSound = new AudioClip { name = "win3StarSound" };
		// Score is the label Program reads for the final score.
		Add<UILabel>("Score", board).gameObject.AddComponent<ScoreLabelControl>();
		Button("Btn1", board, firstButton);
		Button("Btn2", board, secondButton);
		Host.Prefab(path, board);
	}
}
