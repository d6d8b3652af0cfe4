/*
 * Assembles the Dungeon scene in code: controller objects, the camera and HUD, the battle area
 * with its effect pool, the pet, the menu and each window, the tutorial, and the prefabs these
 * copy. Build makes the shared SettingManerger first, and each section stores its parts in fields
 * of setting, game, battle and view, which is how the controllers reach each other. The static
 * fields pass parts between sections and so fix the call order: Prefabs first for the plate and
 * damage-text prefabs, CameraAndHud for ui and camera, and SoundSetup last because it needs camera
 * and the soundButton made by OtherWindows.
 */
using UnityEngine;
using B = Build;

// メインのシーン "Dungeon": 戦闘、HUD、メニューと各ウィンドウ、プレハブ
public static class DungeonScene
{
	// 組み立て中に各部で使う部品
	static SettingManerger setting;
	static GameContorooler game;
	static BattleControoler battle;
	static BattleView view;
	static SoundController sound;
	static ADController ad;
	/// <summary>
	/// Set in CameraAndHud and passed to SoundSetup, which puts the AudioListener on it.
	/// </summary>
	static GameObject camera;
	/// <summary>
	/// Parent of the HUD and of every window. It stays null until CameraAndHud runs, and B.Obj
	/// would then put children at the scene root.
	/// </summary>
	static GameObject ui;
	static GameObject hud;
	/// <summary>
	/// Only OtherWindows sets this; Build hands it to SoundSetup at the very end.
	/// </summary>
	static UIButton soundButton;

	// プレハブ
	static GameObject damageText;
	/// <summary>
	/// Like damageText, these are set only in Prefabs. BattleArea, UnitWindow, WeaponWindow,
	/// PetWindow and OtherWindows read them, so those must run after Prefabs.
	/// </summary>
	static GameObject itemPlate;
	static GameObject weaponPlate;
	static GameObject petPlate;
	static GameObject missionPlate;
	static GameObject parkPlate;

	public static void Build()
	{
		// 設定の持ち主 (タグ "Setting")
		GameObject settingObj = B.Obj("Setting");
		settingObj.tag = "Setting";
		setting = settingObj.AddComponent<SettingManerger>();
		// The three button colours: white when enabled, half-grey when disabled and orange (1,
		// 0.8, 0.2) when active.
		setting.ButtonEnableColor = new Color(1f, 1f, 1f, 1f);
		setting.ButtonDisEnableColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		setting.ButtonActiveColor = new Color(1f, 0.8f, 0.2f, 1f);

		// 音は他より先に起きる (クリップは最後に SoundSetup で入れる)
		sound = B.Add<SoundController>("SoundController");
		setting.soundController = sound;

		// 広告: バナーは SendMessage で届くので同じオブジェクトに
		ad = B.Add<ADController>("ADController");
		ad.banner = ad.gameObject.AddComponent<AdMobBanner>();
		setting.adControoler = ad;

		game = B.Add<GameContorooler>("GameController");
		// The link goes both ways: game.setting points at the hub and setting.gameControoler
		// points back.
		game.setting = setting;
		setting.gameControoler = game;

		GameObject battleObj = B.Obj("Battle");
		// BattleControoler and BattleView share one GameObject, and setting keeps a reference to
		// each.
		battle = battleObj.AddComponent<BattleControoler>();
		view = battleObj.AddComponent<BattleView>();
		setting.battleControoler = battle;
		setting.battleView = view;

		// Prefabs must come first: BattleArea copies damageText, and the window sections read the
		// plate prefabs, where a null would throw at GetComponent.
		Prefabs();
		// Creates ui, hud, camera and magicButton, which the sections after it parent to or read.
		CameraAndHud();
		BattleArea();
		Pet();
		Menu();
		UnitWindow();
		WeaponWindow();
		PetWindow();
		SkillTreeWindow();
		// Also sets soundButton, which the SoundSetup call below needs.
		OtherWindows();
		Tutorial();

		// 音源、クリップ、聞き手、音のボタン
		Assets.SoundSetup(sound, camera, soundButton);
	}

	/*********************************
	 * カメラと HUD
	 *********************************/
	static void CameraAndHud()
	{
		// メインカメラ: タップ位置の変換と音の聞き手
		camera = B.Obj("Main Camera");
		camera.tag = "MainCamera";
		// The camera sits 1.6 up and 3 back from the player at the origin, and BattleArea places
		// enemies at positive z, so they are in front of it.
		camera.transform.position = new Vector3(0f, 1.6f, -3f);
		game._camera = camera.AddComponent<Camera>();
		game.mainCameraLight = B.Obj("MainCameraLight", camera);
		// ウィンドウを開いたときだけのカメラ
		game.playerCamera = B.Obj("PlayerCamera", null, false);
		// These cameras are made inactive at the scene root, not under the main camera.
		game.weaponCamera = B.Obj("WeaponCamera", null, false);
		game.petCamera = B.Obj("PetCamera", null, false);
		game.tapEffect = B.Add<ParticleSystem>("TapEffect");
		// プレイヤーの立ち位置 (敵はその奥)
		game.avaterPos = Vector3.zero;
		game.avaterRotation = Vector3.zero;

		ui = B.Obj("UI Root");
		hud = B.Obj("HUD", ui);

		// ゴールドとジェム (メニューが開くと動く)
		GameObject goldWindow = B.Obj("GoldWindow", hud);
		// Each counter window moves up from its local origin by 60 when its tween plays.
		Slide(goldWindow, new Vector3(0f, 0f, 0f), new Vector3(0f, 60f, 0f));
		GameObject gemWindow = B.Obj("GemWindow", hud);
		Slide(gemWindow, new Vector3(0f, 0f, 0f), new Vector3(0f, 60f, 0f));
		game.goldWindow = goldWindow;
		game.gemWindow = gemWindow;
		ShowGold showGold = goldWindow.AddComponent<ShowGold>();
		showGold.getGoldLabel = B.Label("GoldLabel", goldWindow);
		showGold.goldSprite = B.Tween<TweenScale>(B.Sprite("GoldSprite", goldWindow).gameObject);
		showGold.fearyPointLabel = B.Label("GemLabel", gemWindow);
		showGold.gemSprite = B.Tween<TweenScale>(B.Sprite("GemSprite", gemWindow).gameObject);

		// メニューと設定を開くボタン (設定はメニューが閉じているときだけ開ける)
		game.menuOpenButton = B.Button("MenuOpenButton", hud, game, "OpenMenuWindow", "Menu").gameObject;
		// Every button here binds to game by method name, so each string must name a
		// GameContorooler method.
		B.Button("SettingButton", hud, game, "OpenSettingWindow", "Settings");

		// 魔法のボタンと MP (MP があれば GetPlayerState が表示する)
		GameObject magicButton = B.Button("MagicButton", hud, game, "OpenMagicWindow", "Magic", false).gameObject;
		// MPLabel and MpRing of the magic window are parented under this button further down, so
		// they show and hide with it.
		setting.magicButton = magicButton;

		// 自動攻撃とブースト (ラベルは子)
		game.autoButton = B.Button("AutoButton", hud, game, "AoutoAttackButton", "Auto Attack\nOFF");
		// The label text holds a line break, so Auto Attack and OFF show on two lines.
		setting.autoButton = game.autoButton.gameObject;
		game.burstButtonObj = B.Button("BurstButton", hud, game, "BurstButton", "Boost");
		// Finds the BurstButtonLabel child that B.Button made because a text was given; with null
		// text there would be no label to find.
		game.BurstButtonLabel = game.burstButtonObj.GetComponentInChildren<UILabel>();

		// 妖精、ログインボーナス、放置報酬 (出るときだけ表示)
		GameObject yousei = B.Button("YouseiButton", hud, game, "OpenYouseiButton", "Fairy", false).gameObject;
		// Scales the fairy button from zero to full size over the default 0.25 s; it starts
		// disabled.
		TweenScale youseiTween = B.Tween<TweenScale>(yousei);
		youseiTween.from = Vector3.zero;
		youseiTween.to = Vector3.one;
		game.youseiObj = yousei;
		game.loginBunasButton = B.Button("LoginBunasButton", hud, game, "LoginBunasWindowButton", "Login Bonus", false).gameObject;
		game.SleepBunasButton = B.Button("SleepBunasButton", hud, game, "GetSleepBunas", "Idle Reward", false).gameObject;

		// ステージ表示とボス戦のボタン
		setting.bossBattleButton = new GameObject[3];
		// Slot 0 is the withdraw button and slot 1 the boss battle button, both calling
		// bossButtoleButton; slot 2 is the stage area, which is not a button.
		setting.bossBattleButton[0] = B.Button("BossEscapeButton", hud, game, "bossButtoleButton", "Withdraw", false).gameObject;
		setting.bossBattleButton[1] = B.Button("BossBattleButton", hud, game, "bossButtoleButton", "Boss Battle", false).gameObject;
		GameObject stageArea = B.Obj("StageArea", hud);
		setting.bossBattleButton[2] = stageArea;
		battle.stageLabel = B.Label("StageLabel", stageArea);
		view.bossApeerBar = B.Add<UISlider>("BossApperBar", stageArea);
		view.bossApperBarLabel = B.Label("BossApperBarLabel", view.bossApeerBar.gameObject);

		// ボス戦の残り時間とボスの HP
		view.bossBattleTimeBar = B.Add<UISlider>("BossBattleTimeBar", hud, false);
		view.bossBattleTimeBarLabel = B.Label("BossBattleTimeBarLabel", view.bossBattleTimeBar.gameObject);
		// The HP bar is a child of the time bar, so while the time bar is inactive the HP bar is
		// hidden too.
		setting.bossHPBar = B.Add<UISlider>("BossHPBar", view.bossBattleTimeBar.gameObject);
		setting.bossHPBarLabel = B.Label("BossHPBarLabel", setting.bossHPBar.gameObject, "", false);

		// 魔法のウィンドウ: MP の表示と 5 つの魔法 (習得したものだけ出る)
		MagicControoler magic = B.Add<MagicControoler>("MagicWindow", hud);
		magic.setting = setting;
		magic.MPlabel = B.Label("MPLabel", magicButton);
		magic.MpRing = B.Sprite("MpRing", magicButton);
		magic.magicIcon = new MagicIcon[5];
		for (int i = 0; i < 5; i++)
		{
			// The button is made with no target because the MagicIcon to call does not exist yet.
			// Bind then reuses the same UIButton and hooks DoMagic on the icon added to it.
			UIButton iconButton = B.Button("MagicIcon" + i, magic.gameObject, null, null, null, false);
			MagicIcon icon = iconButton.gameObject.AddComponent<MagicIcon>();
			B.Bind(iconButton.gameObject, icon, "DoMagic");
			// IDs 0 to 4 match each icon's index in magic.magicIcon.
			icon.ID = i;
			icon.button = iconButton;
			icon.magicControoler = magic;
			icon.icon = B.Sprite("Icon", iconButton.gameObject);
			icon.MPLabel = B.Label("MPCost", iconButton.gameObject);
			icon.retyageLabel = B.Label("RetyageLabel", iconButton.gameObject, "", false);
			// Each icon slides from its origin to 120 up when its tween plays.
			Slide(iconButton.gameObject, Vector3.zero, new Vector3(0f, 120f, 0f));
			magic.magicIcon[i] = icon;
		}
		game.magicWindow = magic.gameObject;
		setting.magicControoler = magic;
	}

	/*********************************
	 * 戦闘: 敵の枠、HP バー、文字の演出、プール
	 *********************************/
	static void BattleArea()
	{
		// 敵は実行時に Resources から入る
		setting.enemyControoler = new EnemyControoler[7];
		// enemyControoler, enemyPos and both HP bar arrays have seven entries each, and enemyObj
		// has six. The boss object stays null here.
		setting.enemyObj = new GameObject[6];
		setting.bossEnemyObj = null;
		// Index 0 is front and centre at z 4.5. The rest come in left and right pairs: ±1.5 at z
		// 5, ±0.8 at z 6 and ±2.5 at z 5.5.
		setting.enemyPos = new Vector3[] {
			new Vector3(0f, 0f, 4.5f),
			new Vector3(1.5f, 0f, 5f),
			new Vector3(-1.5f, 0f, 5f),
			new Vector3(0.8f, 0f, 6f),
			new Vector3(-0.8f, 0f, 6f),
			new Vector3(2.5f, 0f, 5.5f),
			new Vector3(-2.5f, 0f, 5.5f),
		};
		setting.bossPos = new Vector3(0f, 0f, 5.5f);

		// 敵の HP バー (殴られたときに出る)
		GameObject bars = B.Obj("EnemyHPBars", ui);
		setting.energyBar = new EnergyBar[7];
		setting.energyBarFollowObject = new EnergyBarToolkit.EnergyBarFollowObject[7];
		// Each bar object carries both an EnergyBar and its follow component, stored at the same
		// index i in the two arrays and starting inactive.
		for (int i = 0; i < 7; i++)
		{
			GameObject bar = B.Obj("EnemyHPBar" + i, bars, false);
			setting.energyBar[i] = bar.AddComponent<EnergyBar>();
			setting.energyBarFollowObject[i] = bar.AddComponent<EnergyBarToolkit.EnergyBarFollowObject>();
		}

		// ステージ開始・撤退の文字と扉
		GameObject effects = B.Obj("BattleText", ui);
		// GameText fades from alpha 0 to 1, and GameTextWindow both grows and fades, each through
		// a disabled tween.
		view.GameText = B.Obj("GameText", effects, false);
		Fade(view.GameText, 0f, 1f);
		B.Label("GameTextLabel", view.GameText);
		view.GameTextWindow = B.Obj("GameTextWindow", effects, false);
		Grow(view.GameTextWindow);
		Fade(view.GameTextWindow, 0f, 1f);
		view.seanChangeEff = new GameObject[2];
		view.seanChangeEff[0] = B.Obj("SeanChangeEff0", effects, false);
		// The two halves slide apart from their origin, one 400 left and the other 400 right.
		Slide(view.seanChangeEff[0], Vector3.zero, new Vector3(-400f, 0f, 0f));
		view.seanChangeEff[1] = B.Obj("SeanChangeEff1", effects, false);
		Slide(view.seanChangeEff[1], Vector3.zero, new Vector3(400f, 0f, 0f));

		// ボス登場
		view.bossApperLabel = B.Label("BossApperLabel", effects, "", false);
		Grow(view.bossApperLabel.gameObject);
		// Grow returns the tween, so the window object is taken from it again.
		view.bossApperWindow = Grow(B.Obj("BossApperWindow", effects, false));

		// ダメージの数字
		view.DamageText = damageText;
		// Damage and heal numbers use the same damageText prefab.
		view.HealText = damageText;
		view.CriticalDamageColor = new Color(1f, 0.3f, 0.1f, 1f);
		view.normalDamageColor = new Color(1f, 1f, 1f, 1f);

		// カウンターの結果
		view.counterText = B.Label("CounterText", effects, "", false);
		Grow(view.counterText.gameObject);
		// Eight colours in four pairs, a light and a dark tone each: grey, yellow, red and blue.
		view.counterColor = new Color[] {
			new Color(0.6f, 0.6f, 0.6f, 1f), new Color(0.3f, 0.3f, 0.3f, 1f),
			new Color(1f, 1f, 0.6f, 1f), new Color(1f, 0.7f, 0.1f, 1f),
			new Color(1f, 0.6f, 0.6f, 1f), new Color(1f, 0.1f, 0.1f, 1f),
			new Color(0.6f, 0.8f, 1f, 1f), new Color(0.1f, 0.4f, 1f, 1f),
		};

		// 入手のお知らせ: 文字 (移動二つ) と帯
		view.getInfomationObj = new GameObject[2];
		GameObject info = B.Label("InfoLabel", effects, "", false).gameObject;
		// The label carries two position tweens: the first slides in from 400 right to the origin
		// and the second slides out from the origin to 400 left.
		Slide(info, new Vector3(400f, 0f, 0f), Vector3.zero);
		Slide(info, Vector3.zero, new Vector3(-400f, 0f, 0f));
		view.getInfomationObj[0] = info;
		GameObject infoBack = B.Sprite("InfoBack", effects, false).gameObject;
		Grow(infoBack);
		view.getInfomationObj[1] = infoBack;
		view.newsColor = new Color[] {
			new Color(1f, 0.85f, 0.2f, 1f),
			new Color(0.3f, 0.8f, 1f, 1f),
			new Color(0.5f, 1f, 0.5f, 1f),
		};

		// カウンターの連鎖
		GameObject chain = B.Obj("CounterChain", effects, false);
		// The chain object both grows and slides in from 100 left, and its label gets a grow tween
		// of its own.
		Grow(chain);
		Slide(chain, new Vector3(-100f, 0f, 0f), Vector3.zero);
		setting.counterChainObj = chain;
		setting.counterChainLabel = B.Label("CounterChainLabel", chain);
		Grow(setting.counterChainLabel.gameObject);
		setting.chainColor = new Color[] {
			new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 0.4f, 1f),
			new Color(1f, 0.6f, 0.2f, 1f), new Color(1f, 0.2f, 0.2f, 1f),
		};

		// 画面の光、魔法陣、広告の読み込み中
		GameObject flash = B.Obj("FlashEff", ui, false);
		Fade(flash, 0f, 1f);
		setting.flashEff = flash;
		// The magic circle is put at the scene root, not under ui.
		setting.magicCercle = B.Add<ParticleSystem>("MagicCercle", null, false).gameObject;
		setting.adLoadObj = new GameObject[] {
			B.Label("AdLoading", ui, "Loading...", false).gameObject,
			B.Sprite("AdLoadBack", ui, false).gameObject,
		};

		// 使い回すエフェクトの置き場
		PoolManerger pool = B.Add<PoolManerger>("Pool");
		// Six prefab and array pairs, each array with ten slots. Each PoolEffect gets its own
		// poolObjID: SlashHit 1, GoldCoin 2, OneHitEff 3, PetHit 4 and PlayerSlash 5.
		pool.setting = setting;
		// The damage number prefab has no PoolObjDell; its DamageText got setting in Prefabs
		// instead.
		pool.instanceObj1 = damageText;
		pool.instanceObj2 = PoolEffect("SlashHit", 1, false);
		pool.instanceObj3 = PoolEffect("GoldCoin", 2, true);
		pool.instanceObj4 = PoolEffect("PetHit", 4, false);
		pool.instanceObj5 = PoolEffect("PlayerSlash", 5, false);
		pool.instanceObj6 = PoolEffect("OneHitEff", 3, false);
		pool.poolObj1 = new GameObject[10];
		pool.poolObj2 = new GameObject[10];
		pool.poolObj3 = new GameObject[10];
		pool.poolObj4 = new GameObject[10];
		pool.poolObj5 = new GameObject[10];
		pool.poolObj6 = new GameObject[10];
		setting.Pool = pool;
	}

	/*********************************
	 * ペット (ミニドラゴン): 表示は GameDataReset が決める
	 *********************************/
	static void Pet()
	{
		GameObject pet = B.Obj("Pet", null, false);
		// The pet starts inactive, beside and above the player at (0.8, 0.5, 1).
		pet.transform.position = new Vector3(0.8f, 0.5f, 1f);
		PetControoler pc = pet.AddComponent<PetControoler>();
		CharacterControoler cc = pet.AddComponent<CharacterControoler>();
		cc.setting = setting;
		pet.AddComponent<Animation>();
		// When played, it scales the pet from 1 to 1.5 over 0.5 s; it starts disabled.
		TweenScale burst = B.Tween<TweenScale>(pet, 0.5f);
		burst.from = Vector3.one;
		burst.to = new Vector3(1.5f, 1.5f, 1.5f);
		// 噛みつき: 移動が終わると当たる
		GameObject bite = B.Obj("PetAttackEff", pet, false);
		TweenPosition biteTween = B.Tween<TweenPosition>(bite, 1f);
		// When the 1 s bite movement finishes, the tween calls HideNormalAttackEff on the
		// PetControoler by name.
		biteTween.onFinished.Add(new EventDelegate(pc, "HideNormalAttackEff"));
		pc.normalAttackEff = bite;
		pc.normalAttackTween = biteTween;
		// Both battle and setting keep a reference to the same pet.
		battle.petObj = pet;
		setting.petControoler = pc;
	}

	/*********************************
	 * メニュー
	 *********************************/
	static void Menu()
	{
		GameObject menu = B.Obj("MenuWindow", ui, false);
		// The menu slides up from 400 below into place.
		Slide(menu, new Vector3(0f, -400f, 0f), Vector3.zero);
		game.menuWindow = menu;
		B.Button("CloseMenuButton", menu, game, "CloseMenuWindow", "Close");
		UIButton unit = B.Button("UnitButton", menu, game, "OpenUnitWindow", "Unit");
		// Badge labels sit under their buttons, so they move and hide with them.
		setting.skillBage = B.Label("SkillBage", unit.gameObject);
		UIButton weapon = B.Button("WeaponButton", menu, game, "OpenWeaponWindow", "Weapon");
		setting.weaponBage = B.Label("WeaponBage", weapon.gameObject);
		UIButton pet = B.Button("PetButton", menu, game, "OpenPetWindow", "Pet");
		UIButton box = B.Button("ItemGatyaButton", menu, game, "OpenItemGatyaWindow", "Treasure Box");
		game.torejyarBoxBage = B.Label("TorejyarBoxBage", box.gameObject);
		UIButton skill = B.Button("PlayerSkillButton", menu, game, "OpenPlayerSkillWindow", "Skill Tree");
		UIButton mission = B.Button("MissionButton", menu, game, "OpenMissionWindow", "Missions");
		game.missionBage = B.Label("MissionBage", mission.gameObject);
		UIButton park = B.Button("ParkButton", menu, game, "OpenParkWindow", "Perks");
		// Seven menu buttons in this order; Close and Share are not in the array.
		game.menuButton = new UIButton[] { unit, weapon, pet, box, skill, mission, park };
		// 共有: スクリーンショットと文を送る
		UIButton share = B.Button("ShareButton", menu, null, null, "Share");
		// Bind adds a ShearButtonScript to the share button itself and hooks its ShearButton
		// method.
		B.Bind(share.gameObject, share.gameObject.AddComponent<ShearButtonScript>(), "ShearButton");
	}

	/*********************************
	 * ユニットのウィンドウ (レベル、スキル、防具)
	 *********************************/
	static void UnitWindow()
	{
		GameObject win = B.Obj("UnitWindow", ui, false);
		UnitDetealWindow udw = win.AddComponent<UnitDetealWindow>();
		game.unitWindow = win;
		udw.setting = setting;
		udw.UnitNameLabel = B.Label("UnitNameLabel", win);
		udw.ATKLabel = B.Label("ATKLabel", win);
		udw.levelLabel = B.Label("UnitLevelLabel", win);
		Pop(udw.levelLabel.gameObject);
		udw.goldLabel = B.Label("UnitGoldLabel", win);
		udw.buyCountLabel = B.Label("BuyCountLabel", win);
		B.Button("BuyCountButton", win, udw, "BuyCountButton", "Buy Count");
		B.Button("CloseUnitButton", win, game, "CloseUnitWindow", "Close");
		B.Button("AddEffectButton", win, game, "OpenAddEffectWindow", "Effects");
		// 防具の 4 か所
		udw.armerSprite = new UIButton[4];
		// The button name and method name are built from i + 1. For example, i = 2 gives
		// ArmerButton3 calling OpenArmer3Window on udw.
		for (int i = 0; i < 4; i++)
			udw.armerSprite[i] = B.Button("ArmerButton" + (i + 1), win, udw, "OpenArmer" + (i + 1) + "Window", "Armor " + (i + 1));

		// レベルアップ、スキル 0, 1, 3-8、転生の札
		GameObject list = B.Obj("SkillList", win);
		list.AddComponent<UIGrid>();
		// Ten plates. Slot 0 is the level-up plate (type 0), slots 1 to 8 are skill plates (type
		// 1) for ids 0, 1 and 3 to 8, and slot 9 is the prestige plate (type 2). For example, i =
		// 2 puts id 3 in slot 3, and id 2 gets no plate.
		int[] skills = { 0, 1, 3, 4, 5, 6, 7, 8 };
		udw.skillPlate = new SkillListPlate[10];
		udw.skillPlate[0] = SkillPlate("LevelUpPlate", list, udw, 0, 0);
		for (int i = 0; i < skills.Length; i++)
			udw.skillPlate[i + 1] = SkillPlate("SkillPlate" + skills[i], list, udw, 1, skills[i]);
		udw.skillPlate[9] = SkillPlate("PrestagePlate", list, udw, 2, 0);

		// 持っている防具の一覧
		ItemWindowControoler items = B.Add<ItemWindowControoler>("ItemWindow", win, false);
		// The item list is an inactive child of the unit window, so it opens only inside it.
		items.unitDetealWindowControoler = udw;
		// The list is filled from the ItemPlate prefab made in Prefabs.
		items.generatePlate = itemPlate;
		items.titleLabel = B.Label("ItemTitleLabel", items.gameObject);
		items.gridObj = B.Obj("ItemGrid", items.gameObject);
		items.gridObj.AddComponent<UIGrid>();
		items.startPlate = B.Obj("StartPlate", items.gridObj);
		B.Button("CloseItemButton", items.gameObject, items, "CloseButton", "Close");
		udw.itemWindowControoler = items;
	}

	static SkillListPlate SkillPlate(string name, GameObject parent, UnitDetealWindow udw, int type, int id)
	{
		SkillListPlate plate = B.Add<SkillListPlate>(name, parent);
		plate.unitDetealWindow = udw;
		plate.plateType = type;
		plate.ID = id;
		plate.skillNameLabel = B.Label("SkillName", plate.gameObject);
		plate.textLabel = B.Label("Text", plate.gameObject);
		plate.needGoldLabel = B.Label("NeedGold", plate.gameObject);
		plate.buyTextLabel = B.Label("BuyText", plate.gameObject);
		plate.koukaLabel = B.Label("Kouka", plate.gameObject);
		plate.UnlockLabel = B.Label("Unlock", plate.gameObject);
		plate.icon = B.Sprite("Icon", plate.gameObject);
		// The DoButton gets no text, so no label is added, and a click calls the plate's own
		// DoButton.
		plate.doButton = B.Button("DoButton", plate.gameObject, plate, "DoButton");
		return plate;
	}

	/*********************************
	 * 武器のウィンドウ
	 *********************************/
	static void WeaponWindow()
	{
		GameObject win = B.Obj("WeaponWindow", ui, false);
		WeaponWindow ww = win.AddComponent<WeaponWindow>();
		game.weaponWindow = win;
		// No weapon object is made here.
		game.weaponObj = null;
		ww.setting = setting;
		ww.goldLabel = B.Label("WeaponGemLabel", win);
		ww.levelLabel = B.Label("WeaponLevelLabel", win);
		Pop(ww.levelLabel.gameObject);
		ww.weaponNemeLabel = B.Label("WeaponNameLabel", win);
		B.Button("WeaponBuyCountButton", win, ww, "BuyCountButton", "Buy Count");
		B.Button("CloseWeaponButton", win, game, "CloseWeaponWindow", "Close");
		ww.gridObj = B.Obj("WeaponGrid", win);
		ww.gridObj.AddComponent<UIGrid>();
		ww.generatePlate = weaponPlate;
		// The prefab's plate is pointed at this window. weaponPlate must already exist, since a
		// null here would throw.
		weaponPlate.GetComponent<WeaponListPlate>().weaponWindow = ww;
		// 武器のレベルアップの札 (一覧の先頭に残る)
		WeaponListPlate levelUp = WeaponPlate(B.Obj("WeaponLevelUPSkillPlate", ww.gridObj));
		// The level-up plate in the scene grid is type 0, while the prefab plate from Prefabs is
		// type 1.
		levelUp.plateType = 0;
		levelUp.weaponWindow = ww;
		// Only the level-up plate is in the array at build time.
		ww.weaponListPlate = new WeaponListPlate[] { levelUp };
	}

	// 武器の札の部品 (シーンの札とプレハブで共用)
	static WeaponListPlate WeaponPlate(GameObject go)
	{
		WeaponListPlate plate = go.AddComponent<WeaponListPlate>();
		plate.skillNameLabel = B.Label("SkillName", plate.gameObject);
		plate.textLabel = B.Label("Text", plate.gameObject);
		plate.needGoldLabel = B.Label("NeedGem", plate.gameObject);
		plate.buyTextLabel = B.Label("BuyText", plate.gameObject);
		plate.koukaLabel = B.Label("Kouka", plate.gameObject);
		plate.UnlockLabel = B.Label("Unlock", plate.gameObject);
		plate.icon = B.Sprite("Icon", plate.gameObject);
		// This helper builds the same child labels for the scene plate and the prefab, so both
		// expose the same fields.
		plate.doButton = B.Button("DoButton", plate.gameObject, plate, "DoButton");
		return plate;
	}

	/*********************************
	 * ペットのウィンドウ
	 *********************************/
	static void PetWindow()
	{
		GameObject win = B.Obj("PetWindow", ui, false);
		PetWindow pw = win.AddComponent<PetWindow>();
		game.petWindow = win;
		pw.setting = setting;
		pw.goldLabel = B.Label("PetGoldLabel", win);
		pw.levelLabel = B.Label("PetLevelLabel", win);
		Pop(pw.levelLabel.gameObject);
		pw.buyCountLabel = B.Label("PetBuyCountLabel", win);
		pw.petNemeLabel = B.Label("PetNameLabel", win);
		pw.atkLabel = B.Label("PetATKLabel", win);
		// Two tabs in order: Level Up, then Abilities.
		pw.tabButton = new UIButton[] {
			B.Button("PetTab1Button", win, pw, "Tab1Button", "Level Up"),
			B.Button("PetTab2Button", win, pw, "Tab2Button", "Abilities"),
		};
		B.Button("PetBuyCountButton", win, pw, "BuyCountButton", "Buy Count");
		B.Button("PetNameButton", win, pw, "InputName", "Name");
		B.Button("ClosePetButton", win, game, "ClosePetWindow", "Close");
		pw.gridObj = B.Obj("PetGrid", win);
		pw.gridObj.AddComponent<UIGrid>();
		pw.generatePlate = petPlate;
		// As with weapons, the prefab plate gets its window, so petPlate must exist first.
		petPlate.GetComponent<PetListPlate>().petWindow = pw;
		// ペットのレベルアップの札
		PetListPlate levelUp = PetPlate(B.Obj("petLevelUPSkillPlate", pw.gridObj));
		levelUp.plateType = 0;
		levelUp.petWindow = pw;
		// Only the GameObject of the level-up plate is kept.
		pw.levelUpPlate = levelUp.gameObject;
	}

	// ペットの札の部品 (シーンの札とプレハブで共用)
	static PetListPlate PetPlate(GameObject go)
	{
		PetListPlate plate = go.AddComponent<PetListPlate>();
		plate.skillNameLabel = B.Label("SkillName", plate.gameObject);
		plate.textLabel = B.Label("Text", plate.gameObject);
		plate.goldObj = B.Obj("GoldObj", plate.gameObject);
		// The cost label sits under GoldObj, so hiding GoldObj hides the cost too.
		plate.needGoldLabel = B.Label("NeedGold", plate.goldObj);
		plate.buyTextLabel = B.Label("BuyText", plate.gameObject);
		plate.koukaLabel = B.Label("Kouka", plate.gameObject);
		plate.UnlockLabel = B.Label("Unlock", plate.gameObject);
		plate.icon = B.Sprite("Icon", plate.gameObject);
		plate.doButton = B.Button("DoButton", plate.gameObject, plate, "DoButton");
		return plate;
	}

	/*********************************
	 * スキルツリーのウィンドウ
	 *********************************/
	static void SkillTreeWindow()
	{
		GameObject win = B.Obj("PlayerSkillWindow", ui, false);
		PlayerSkillWindow psw = win.AddComponent<PlayerSkillWindow>();
		game.playerSkillWindow = win;
		setting.playerSkillWindow = psw;
		psw.setting = setting;
		B.Button("ClosePlayerSkillButton", win, game, "ClosePlayerSkillWindow", "Close");
		// 木の節ごとのアイコン
		int nodes = SkillData.PlayerSuperSkillDatas.GetLength(0);
		// One icon per row of PlayerSuperSkillDatas, with each icon's ID set to its row index.
		// With no rows, no icons are made.
		for (int i = 0; i < nodes; i++)
		{
			// The same two steps as the magic icons: the button is made without a target, then
			// bound to the PlayerSkillIcon added to it.
			UIButton button = B.Button("PlayerSkillIcon" + i, win, null, null);
			PlayerSkillIcon icon = button.gameObject.AddComponent<PlayerSkillIcon>();
			B.Bind(button.gameObject, icon, "SkillOpenButton");
			icon.ID = i;
			icon.button = button;
			icon.setting = setting;
			icon.icon = B.Sprite("Icon", button.gameObject);
			icon.levelLavel = B.Label("Level", button.gameObject, "", false);
		}

		// 節の詳細
		GameObject detail = B.Obj("SkillDetealWindow", win, false);
		// The detail panel is an inactive child of the skill window.
		PlayerSkillDetealWindow pdw = detail.AddComponent<PlayerSkillDetealWindow>();
		psw.skillDetealWindow = detail;
		pdw.setting = setting;
		pdw.icon = B.Sprite("Icon", detail);
		pdw.skillName = B.Label("SkillName", detail);
		pdw.skillText = B.Label("SkillText", detail);
		pdw.upGreadTitle = B.Label("UpGreadTitle", detail);
		pdw.upGreadText = B.Label("UpGreadText", detail);
		pdw.skillPoint = B.Label("SkillPoint", detail);
		pdw.needSkillPoint = B.Label("NeedSkillPoint", detail);
		pdw.button = B.Button("SkillUnlockButton", detail, pdw, "UnLockButton");
		// The unlock button is made with no text, so its label is added here as a child and kept
		// in buttonText.
		pdw.buttonText = B.Label("SkillUnlockButtonLabel", pdw.button.gameObject);
		pdw.upGreadEffLabel = B.Label("UpGreadEffLabel", detail, "", false);
		Grow(pdw.upGreadEffLabel.gameObject);
		B.Button("CloseSkillDetealButton", detail, pdw, "CloseSkillDetealWindow", "Close");
	}

	/*********************************
	 * その他のウィンドウ
	 *********************************/
	static void OtherWindows()
	{
		// 宝箱
		GameObject boxWin = B.Obj("ItemGatyaWindow", ui, false);
		ItemGenerateWindow box = boxWin.AddComponent<ItemGenerateWindow>();
		game.itemGatyaWindow = boxWin;
		box.setting = setting;
		box.EffectFlg = false;
		box.haveLabel = B.Label("HaveBoxLabel", boxWin);
		// The result block starts hidden, with the name, text and icon under it.
		box.resultObj = B.Obj("ResultObj", boxWin, false);
		box.itemNameLabel = B.Label("ItemNameLabel", box.resultObj);
		box.itemTextLabel = B.Label("ItemTextLabel", box.resultObj);
		box.itemIcon = B.Sprite("ItemIcon", box.resultObj);
		B.Button("OpenBoxButton", boxWin, box, "OpenButton", "Open Box");
		B.Button("CloseItemGatyaButton", boxWin, game, "CloseItemGatyaWindow", "Close");

		// 設定
		GameObject setWin = B.Obj("SettingWindow", ui, false);
		SettingWindow sw = setWin.AddComponent<SettingWindow>();
		game.settingWindow = setWin;
		setting.settingWindow = sw;
		sw.setting = setting;
		sw.bgmVol = B.Label("BGMVolLabel", setWin);
		B.Button("BGMVolMinusButton", setWin, sw, "BGMVolNuinas", "BGM -");
		B.Button("BGMVolPlusButton", setWin, sw, "BGMVolPlus", "BGM +");
		sw.seVol = B.Label("SEVolLabel", setWin);
		B.Button("SEVolMinusButton", setWin, sw, "SEVolNuinas", "SE -");
		B.Button("SEVolPlusButton", setWin, sw, "SEVolPlus", "SE +");
		// Each toggle button is made with no text, so its label is added as a child and stored on
		// the window.
		sw.enemyAttackButtonLavel = B.Label("EnemyAttackLabel", B.Button("EnemyAttackButton", setWin, sw, "EnemyAttackFlg").gameObject);
		sw.effectLavel = B.Label("EffectLabel", B.Button("EffectButton", setWin, sw, "LowEffectFlg").gameObject);
		sw.LowEnergyLavel = B.Label("LowEnergyLabel", B.Button("LowEnergyButton", setWin, sw, "LowEnergyFlg").gameObject);
		B.Button("HelpButton", setWin, sw, "ShowHelpObj", "Help");
		// The help text starts inactive and holds its own close button, so both show and hide
		// together.
		sw.helpObj = B.Label("HelpText", setWin, "", false).gameObject;
		B.Button("HelpCloseButton", sw.helpObj, sw, "CloseHelp", "Close");
		// Calls SoundSwich on the SoundController; the button is kept in soundButton for
		// SoundSetup.
		soundButton = B.Button("SoundButton", setWin, sound, "SoundSwich", "Sound");
		B.Button("CloseSettingButton", setWin, game, "CloseSettingWindow", "Close");

		// 転生と確認
		GameObject preWin = B.Obj("PrestageWindow", ui, false);
		PreStageWindow pre = preWin.AddComponent<PreStageWindow>();
		game.PrestageWindow = preWin;
		pre.setting = setting;
		pre.gemLabel = B.Label("PrestageGemLabel", preWin);
		pre.torejyarLabel = B.Label("PrestageTorejyarLabel", preWin);
		pre.skillPointLabel = B.Label("PrestageSkillPointLabel", preWin);
		pre.skillPointNabiLabel = B.Label("PrestageSkillPointNabiLabel", preWin);
		pre.nextStageLabel = B.Label("PrestageNextStageLabel", preWin);
		B.Button("PrestageButton", preWin, pre, "ShowJugeWindow", "Prestige");
		B.Button("ClosePrestageButton", preWin, game, "ClosePrestageWindow", "Close");
		// The confirmation window is an inactive child of the prestige window, and pre and juge
		// hold references to each other.
		JugeButtonController juge = B.Add<JugeButtonController>("JugeWindow", preWin, false);
		pre.jugeButtonController = juge;
		juge.preStageWindow = pre;
		juge.textWindow = B.Label("JugeText", juge.gameObject);
		juge.yesButtonLabel = B.Label("JugeYesButtonLabel", B.Button("JugeYesButton", juge.gameObject, juge, "YesButton").gameObject);
		juge.noButtonLabel = B.Label("JugeNoButtonLabel", B.Button("JugeNoButton", juge.gameObject, juge, "NoButton").gameObject);
		// The ad object and ad button both start inactive.
		juge.adMob = B.Obj("JugeAdMob", juge.gameObject, false);
		juge.adButton = B.Obj("JugeAdButton", juge.gameObject, false);

		// ミッション
		MissiontWindowControoler mission = B.Add<MissiontWindowControoler>("MissionWindow", ui, false);
		game.missionWindow = mission.gameObject;
		mission.setting = setting;
		mission.generatePlate = missionPlate;
		// As with weapons and pets, the prefab plate is given its window, so missionPlate must
		// already exist.
		missionPlate.GetComponent<MissionListPlate>().window = mission;
		mission.gridObj = B.Obj("MissionGrid", mission.gameObject);
		mission.gridObj.AddComponent<UIGrid>();
		B.Button("CloseMissionButton", mission.gameObject, game, "ClosemissionWindow", "Close");

		// パーク
		ParkWindowControoler park = B.Add<ParkWindowControoler>("ParkWindow", ui, false);
		game.parkWindow = park.gameObject;
		park.setting = setting;
		park.generatePlate = parkPlate;
		// The park prefab plate is given its window in the same way.
		parkPlate.GetComponent<ParkListPlate>().window = park;
		park.pointLabel = B.Label("ParkPointLabel", park.gameObject);
		park.gridObj = B.Obj("ParkGrid", park.gameObject);
		park.gridObj.AddComponent<UIGrid>();
		B.Button("CloseParkButton", park.gameObject, game, "CloseParkWindow", "Close");

		// 効果の一覧
		AddEffectWindow effects = B.Add<AddEffectWindow>("AddEffectWindow", ui, false);
		game.addEffectWindow = effects.gameObject;
		effects.addEffectText = B.Label("AddEffectText", effects.gameObject);
		B.Button("CloseAddEffectButton", effects.gameObject, game, "CloseAddEffectWindow", "Close");

		// レビューのお願い
		GameObject review = B.Obj("ReviewWindow", ui, false);
		game.reviewWindow = review;
		B.Label("ReviewText", review, "Enjoying the game? Please rate it.");
		B.Button("ReviewButton", review, game, "JumpReviewSite", "Rate");
		B.Button("ReviewCloseButton", review, game, "CloseReviewWindow", "Later");

		// ログインボーナス
		GameObject login = B.Obj("LoginBunasWindow", ui, false);
		game.loginBunasWindow = login;
		B.Label("LoginBunasText", login, "Login bonus: 2 treasure boxes and 25 perk points");
		B.Button("LoginBunasGetButton", login, game, "LoginBunasGetButton", "Receive");

		// 妖精の動画の誘い (部品はウィンドウ自身に)
		GameObject youseiWin = B.Obj("YouseiWindow", ui, false);
		YouseiWindow yousei = youseiWin.AddComponent<YouseiWindow>();
		yousei.setting = setting;
		yousei.youseiWindow = youseiWin;
		yousei.textLabel = B.Label("YouseiText", youseiWin);
		// The video button calls ShowAdMoviewButton on the ADController, not on the fairy window.
		B.Button("AdMovieButton", youseiWin, ad, "ShowAdMoviewButton", "Watch Video");
		B.Button("YouseiCloseButton", youseiWin, game, "CloseYouseiButton", "No Thanks");
		setting.youseiWindow = yousei;

		// 注意のウィンドウ
		ArratWindow arrat = B.Add<ArratWindow>("ArratWindow", ui, false);
		arrat.setting = setting;
		arrat.text = B.Label("ArratText", arrat.gameObject);
		// The alert window needs box, so it is built after the treasure box window. juge gets it
		// last, because juge was made before it existed.
		arrat.itemGenerateWindow = box;
		B.Button("ArratCloseButton", arrat.gameObject, arrat, "CloseWindow", "OK");
		setting.arratWindow = arrat;
		juge.arrartWindow = arrat;
	}

	/*********************************
	 * チュートリアル: 文のウィンドウ (押すと進む) と 9 つの手
	 *********************************/
	static void Tutorial()
	{
		TyutorealControoler tc = B.Add<TyutorealControoler>("Tyutoreal", ui);
		tc.setting = setting;
		setting.tyutorealControoler = tc;
		// The loop below reads hints[i] for i from 0 to 8, so the array needs at least nine
		// entries.
		string[] hints = {
			"Tap to attack", "Open the menu", "Unit", "Level up", "Swipe left or right to block",
			"Swipe down to dodge", "Weapon", "Level up the weapon", "Magic",
		};
		tc.tyutorealHand = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			tc.tyutorealHand[i] = B.Obj("TyutorealHand" + i, tc.gameObject, false);
			// Each hand's label reads "hand: " plus its hint; for example, index 4 shows "hand:
			// Swipe left or right to block".
			B.Label("Hint", tc.tyutorealHand[i], "hand: " + hints[i]);
		}
		// An inactive button with no text whose clicks call DoClick on tc; its text label is added
		// separately below.
		UIButton window = B.Button("TyutorealWindow", tc.gameObject, tc, "DoClick", null, false);
		tc.tyutorealWindow = window.gameObject;
		tc.textLabel = B.Label("TyutorealText", window.gameObject);
	}

	/*********************************
	 * プレハブ
	 *********************************/
	static void Prefabs()
	{
		// 敵の攻撃の予告: 赤はブロック、青は回避
		setting.attackEff = new GameObject[] {
			Warning("ParryWarning", "Red light: block (swipe left or right)"),
			Warning("DodgeWarning", "Blue light: dodge (swipe down)"),
		};

		// ダメージの数字
		damageText = B.Prefab("DamageText");
		// A TextMesh at font size 40 shows the number; a Rigidbody2D is added as well.
		TextMesh text = damageText.AddComponent<TextMesh>();
		text.fontSize = 40;
		DamageText dt = damageText.AddComponent<DamageText>();
		dt.moveType = 0;
		dt.setting = setting;
		damageText.AddComponent<Rigidbody2D>();

		// 強化の知らせ (ペットのアビリティ解放)
		setting.UpGreadLabel = B.Prefab("UpGreadLabel");
		setting.UpGreadLabel.AddComponent<UILabel>();

		setting.petSkillAttackEff = Effect("PetSkillAttackEff");
		setting.guardEff = Effect("GuardEff");
		setting.counterEff = Effect("CounterEff");
		setting.prestagePowerEff = Effect("PrestagePowerEff");
		setting.dropGem = Effect("DropGem");

		// 魔法: 0 炎, 1 二つ目の攻撃魔法, 2 攻撃力の光, 3 ゴールドの光, 4 (物は出ない)
		setting.MagicObj = new GameObject[5];
		setting.MagicObj[0] = Effect("MagicFire");
		// Both attack spells and the jump attack get MulchHit, but the two auras and slot 4 do
		// not.
		setting.MagicObj[0].AddComponent<MulchHit>();
		setting.MagicObj[1] = Effect("MagicStorm");
		setting.MagicObj[1].AddComponent<MulchHit>();
		setting.MagicObj[2] = Aura("MagicBuffAura");
		setting.MagicObj[3] = Aura("MagicGoldAura");
		// Slot 4 is a bare prefab with no components added.
		setting.MagicObj[4] = B.Prefab("MagicDragon");

		// 40 回ごとの雷
		setting.jumpAttackEff = Effect("JumpAttackEff");
		setting.jumpAttackEff.AddComponent<MulchHit>();

		// 宝箱: 跳ねて縮み、数を増やして消える
		GameObject chest = B.Prefab("TorejyarBox");
		chest.AddComponent<Rigidbody>();
		// When played, the chest shrinks from full size to zero over 0.5 s; the tween starts
		// disabled.
		TweenScale shrink = B.Tween<TweenScale>(chest, 0.5f);
		shrink.from = Vector3.one;
		shrink.to = Vector3.zero;
		chest.AddComponent<TorejyarBoxDell>();
		setting.torejyarBox = chest;

		// 一覧の札
		itemPlate = B.Prefab("ItemPlate");
		ItemPlate ip = itemPlate.AddComponent<ItemPlate>();
		ip.setting = setting;
		ip.nameLabel = B.Label("Name", itemPlate);
		ip.levelLabel = B.Label("Level", itemPlate);
		ip.textLabel = B.Label("Text", itemPlate);
		ip.equipLabel = B.Label("Equip", itemPlate);
		B.Button("EquipButton", itemPlate, ip, "EquipButton", "Equip");
		// PlateName gives each copy a numbered name at Start; mission and park plates get none.
		itemPlate.AddComponent<PlateName>().prefix = "ItemPlate";

		weaponPlate = B.Prefab("WeaponPlate");
		// The prefab plate is type 1, while the level-up plates in the scene windows are type 0.
		WeaponPlate(weaponPlate).plateType = 1;
		weaponPlate.AddComponent<PlateName>().prefix = "WeaponPlate";

		petPlate = B.Prefab("PetPlate");
		PetPlate(petPlate).plateType = 1;
		petPlate.AddComponent<PlateName>().prefix = "PetPlate";

		missionPlate = B.Prefab("MissionPlate");
		MissionListPlate mp = missionPlate.AddComponent<MissionListPlate>();
		mp.nameLabel = B.Label("Name", missionPlate);
		mp.progressLabel = B.Label("Progress", missionPlate);
		mp.rewardLabel = B.Label("Reward", missionPlate);
		mp.getButton = B.Button("GetButton", missionPlate, mp, "GetButton", "Get");

		parkPlate = B.Prefab("ParkPlate");
		ParkListPlate pp = parkPlate.AddComponent<ParkListPlate>();
		pp.nameLabel = B.Label("Name", parkPlate);
		pp.textLabel = B.Label("Text", parkPlate);
		pp.costLabel = B.Label("Cost", parkPlate);
		pp.buyButton = B.Button("BuyButton", parkPlate, pp, "BuyButton", "Buy");
	}

	/*********************************
	 * 小さな道具
	 *********************************/

	// 粒子だけのプレハブ
	static GameObject Effect(string name)
	{
		GameObject prefab = B.Prefab(name);
		prefab.AddComponent<ParticleSystem>();
		return prefab;
	}

	// 攻撃の予告の光 (show で見えるよう文も付ける)
	static GameObject Warning(string name, string text)
	{
		// A warning is an Effect plus a UILabel carrying the hint text.
		GameObject prefab = Effect(name);
		prefab.AddComponent<UILabel>().text = text;
		return prefab;
	}

	// 子に粒子を持つ光 (終わるとき子の粒子のループを止める)
	static GameObject Aura(string name)
	{
		GameObject prefab = B.Prefab(name);
		// The particle system sits on a child named Particle, not on the prefab root.
		B.Add<ParticleSystem>("Particle", prefab);
		return prefab;
	}

	// プールで使い回すエフェクト
	static GameObject PoolEffect(string name, int poolID, bool gold)
	{
		GameObject prefab = Effect(name);
		// Only GoldCoin passes gold = true and so gets GetGold.
		if (gold) prefab.AddComponent<GetGold>();
		PoolObjDell dell = prefab.AddComponent<PoolObjDell>();
		dell.poolObjID = poolID;
		dell.setting = setting;
		return prefab;
	}

	// 動くトゥイーン
	static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to)
	{
		// Slide, Grow, Pop and Fade all go through B.Tween, so each tween lasts 0.25 s and starts
		// disabled.
		TweenPosition tween = B.Tween<TweenPosition>(go);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	// 0 から現れる拡大
	static TweenScale Grow(GameObject go)
	{
		TweenScale tween = B.Tween<TweenScale>(go);
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		return tween;
	}

	// 数字が跳ねる拡大 (レベルの表示)
	static TweenScale Pop(GameObject go)
	{
		TweenScale tween = B.Tween<TweenScale>(go);
		// The scale starts 30% larger at 1.3 and settles to 1.
		tween.from = new Vector3(1.3f, 1.3f, 1.3f);
		tween.to = Vector3.one;
		return tween;
	}

	static TweenAlpha Fade(GameObject go, float from, float to)
	{
		TweenAlpha tween = B.Tween<TweenAlpha>(go);
		tween.from = from;
		tween.to = to;
		return tween;
	}
}

// 複製された一覧の札に番号付きの名前を付ける (click で選べるように)
public class PlateName : MonoBehaviour
{
	/// <summary>
	/// The start of the name; the number is appended in Start.
	/// </summary>
	public string prefix;

	void Start()
	{
		WeaponListPlate weapon = GetComponent<WeaponListPlate>();
		PetListPlate pet = GetComponent<PetListPlate>();
		ItemPlate item = GetComponent<ItemPlate>();
		// Weapon is checked first, then pet, then item, and the first found is used; prefix
		// WeaponPlate with ID 3 gives WeaponPlate3. If none of the three is present, the name
		// stays unchanged.
		if (weapon != null) gameObject.name = prefix + weapon.ID;
		else if (pet != null) gameObject.name = prefix + pet.ID;
		else if (item != null) gameObject.name = prefix + item.itemID;
	}
}
