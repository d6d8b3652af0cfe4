/*
 * Runs the main game scene. On Awake it reads PlayerPrefs and either sends a first launch to the
 * opening scene or spawns the player avatar, restores timers and locks menu buttons according to
 * tutorial progress. Public button handlers open and close the many windows and coordinate through
 * shared GlobalParam flags: openMenuButtonFlg, WindowOpenFlg, WindowOpenFlg2 and WindowOpenFlg3
 * decide which handler may act at a given moment. Timed features such as boost, MP, login bonus,
 * idle gold and the treasure box store DateTime.Now.Ticks as strings in PlayerPrefs and later turn
 * the difference into elapsed seconds or minutes. Save reschedules itself every three seconds,
 * while coroutines drive auto attack, the boost countdown and recharge, and mission badge polling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Most state this component reads or changes lives in static GlobalParam fields and PlayerPrefs
/// keys rather than in its own fields, so other components see every change it makes.
/// </summary>
public class GameContorooler : MonoBehaviour
{
	/// <summary>
	/// Hub reference through which this controller reaches the sound, tutorial, ad, magic, pet and
	/// player controllers and the shared button colours; Awake stores the spawned avatar's
	/// PlayerControoler back into it.
	/// </summary>
	public  SettingManerger	setting;
	/// <summary>
	/// World position at which Awake instantiates the player avatar prefab.
	/// </summary>
	public Vector3		avaterPos;
	/// <summary>
	/// Euler angles in degrees, turned into the avatar's spawn rotation with Quaternion.Euler.
	/// </summary>
	public Vector3		avaterRotation;
	/// <summary>
	/// Awake indexes entries 1 and 2 directly to lock them before the matching tutorials, so the
	/// array needs at least three elements.
	/// </summary>
	public UIButton[]	menuButton;
	/// <summary>
	/// Boost seconds regained while the app was away. CheckBurstButton computes it as elapsed
	/// seconds divided by 20, the same one-point-per-20-seconds rate that BurstRechageCount uses
	/// while running.
	/// </summary>
	private long burstTime;

	/// <summary>
	/// Update uses this camera to turn a tap's screen position into the world point where tapEffect
	/// emits.
	/// </summary>
	public Camera			_camera;
	//プレイヤーのタップすしたときのエフェクト.
	public ParticleSystem	tapEffect;
	//メニューのウィンドウ
	public GameObject		menuWindow;
	//メニュボタンのオープンボタン
	public GameObject		menuOpenButton;
	//ゴールドのウィンドウ
	public GameObject		goldWindow;
	//ジェムのウィンドウ.
	public GameObject		gemWindow;
	//プレイヤーのカメラのオブジェクト.
	public GameObject		playerCamera;
	//ユニットのウィンドウ.
	public GameObject		unitWindow;
	//メヴインのカメラのライト
	public GameObject		mainCameraLight;
	//スキルのウィンドウ.
	public GameObject		weaponWindow;
	//スキルのカメラのオブジェクト.
	public GameObject		weaponCamera;
	//スキル武器のオブジェクト.
	public GameObject		weaponObj;
	//アイテムガチャの
	public GameObject		itemGatyaWindow;
	//設定のウィンドウ.
	public GameObject		settingWindow;
	//プレイヤースキル振り分けウィンドウ
	public GameObject		playerSkillWindow;
	//ペットウィンドウ
	public GameObject		petWindow;
	//ペットのカメラ
	public GameObject		petCamera;
	//砂時計ウィンドウ
	public GameObject		magicWindow;
	//砂時計ウィンドウフラグ
	public bool				magicWindowOpenFlg;
	//プレステージウィンドウ
	public GameObject		PrestageWindow;
	//ミッションウィンドウ
	public GameObject		missionWindow;
	//パークウィンドウ
	public GameObject		parkWindow;
	//エフェクト追加ウィンドウ
	public GameObject		addEffectWindow;
	//レビューウィンドウ.
	public GameObject		reviewWindow;
	//トレジャー箱バッチのラベル.
	public UILabel			torejyarBoxBage;
	//ログインボーナスのボタンオブジェクト.
	public GameObject		loginBunasButton;
	//ログインボーナスのウィンドウ.
	public GameObject		loginBunasWindow;
	//ログインボーナスを取得フラグ
	private bool			checkLoginBunas;
	//放置ボーナスのボタンオブジェクト.
	public GameObject		SleepBunasButton;
	//自動ボタン
	public UIButton			autoButton;
	//バーストボタンのラベル.
	public UILabel			BurstButtonLabel;
	//バーストゲージを消費するボタン.
	public UIButton			burstButtonObj;
	//バーストフラグ.
	static bool				BurstFlg = false;
	//妖精オブジェクト.
	public GameObject		youseiObj;
	//動画広告を見た回数
	static int				ADMoviewViewCount;
	//ミッション完了の数.
	private int				missionBageCount;
	//ミッション完了の数ラベル.	
	public UILabel			missionBage;
	//リバーブルのURL.
	string reviewURLAndroid = "https://play.google.com/store/apps/details?id=com.example.idlegame";
	//放置報酬のリミット
	int limitSleepGold = 720;
	//起動時の処理.
	void Awake()
	{
		//リソースの開放.
		Resources.UnloadUnusedAssets();
		//英語設定.
		if (Application.systemLanguage.ToString() != "Japanese") {
			// Any system language other than Japanese sets langage to 1, which every
			// label-building branch below treats as English. Otherwise the current value of
			// GlobalParam.langage is left unchanged.
			GlobalParam.langage = 1;
		}
		//スリープモードの設定チェック.
		if (PlayerPrefs.GetInt("AppSleepMode") == 1) {
			//スリープなし..
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}else{
			//スリープ.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		//設定ウィンドウの読み込み.
		setting.settingWindow.LoadSetting();

		//ゲームスタートフラグの読み込み.
		if(!PlayerPrefs.HasKey("OpningEvenEndFlg")){
			//オープニング読み込み.
			Application.LoadLevel("Opning");
		}else{
			//ジェム・ゴールドのバグ回避.
			if (!PlayerPrefs.HasKey("BagFix")) {
				//バグ回避.
				PlayerPrefs.SetInt("BagFix", 1);
				//ジェムの保有数チェック.
				double gem = PlayerPrefs.GetInt("HaveGem");
				//超する場合は最大1１個に調整.
				if (gem < 0) {
					//最大値を設定.
					gem = Int32.MaxValue;
				}
				//セーブ.保有ジェム
				PlayerPrefs.SetString("HaveGem",gem.ToString());
				// The BagFix key set just above makes this repair block run at most once per saved
				// profile. The gem count is read as an int, a negative value is replaced with
				// Int32.MaxValue, and the result is written back as a string, the format Save uses
				// for HaveGem.
				Debug.Log("call");
			}
			//プレイヤーの性別のモデル読み込み.
			GlobalParam.playerSex = PlayerPrefs.GetInt("playerSex" + GlobalParam.playerDataIndex);
			//プレイヤー、ペットのステータス読み込み.
			GetState.GetPlayerStatsu();
			// Both branches differ only in the prefab path. The instantiated prefab must carry
			// PlayerControoler and AvaterBuilder, because the next lines fetch them with
			// GetComponent and use them straight away.
			GameObject playerPrefab;
			//男.
			if(GlobalParam.playerSex == 0){
				//男.
				playerPrefab = Resources.Load("Avater/Base/Player_men") as GameObject;
				//アバター生成.
				GameObject obj = Instantiate(playerPrefab,avaterPos, Quaternion.Euler(avaterRotation)) as GameObject;
				//プレイヤーコントローラー取得.
				setting.playerControoler = obj.GetComponent<PlayerControoler>();
				//アバターのモデル作成.
				setting.playerControoler.GetComponent<AvaterBuilder>().AverterShow();

			}else{
				// Any playerSex value other than 0 takes this branch.
				playerPrefab = Resources.Load("Avater/Base/Player_Garl") as GameObject;
				//アバター生成.
				GameObject obj = Instantiate(playerPrefab,avaterPos, Quaternion.Euler(avaterRotation)) as GameObject;
				//プレイヤーコントローラー取得.
				setting.playerControoler = obj.GetComponent<PlayerControoler>();
				//アバターのモデル作成.
				setting.playerControoler.GetComponent<AvaterBuilder>().AverterShow();
			}
			//ブーストゲージ解放クエスト取得チェック
			if (PlayerPrefs.GetInt("GiftMissonProgress9") > 0) {
				//ブースト時間の取得.
				Invoke("CheckBurstButton", 0.1f);
			} else {
				//ブースボタンを非表示.
				burstButtonObj.gameObject.SetActive(false);
			}
			//トレジャーアーマー箱が出現している時間を測る→
			string tid = PlayerPrefs.GetString("TorejyarDropTime");
			// The stored value must be a tick count written as a decimal string. Ticks divided by
			// TicksPerSecond, then by 60, gives whole minutes with integer division: 250 seconds
			// gives 4 minutes, which exceeds 3, so the drop flag is set and the clock restarts;
			// 239 seconds gives 3 and leaves both alone.
			long tidDef = Convert.ToInt64(tid);
			//差の分数を測る.
			long tfixTime = ((DateTime.Now.Ticks - tidDef) / TimeSpan.TicksPerSecond) / 60;
			//3分超過していたらフラグを立てる.
			if (tfixTime > 3) {
				//トレジャー箱ドロップフラグを設定.
				GlobalParam.torejyarDropFlg = true;
				//再度、現在時刻をセットする.
				PlayerPrefs.SetString("TorejyarDropTime",DateTime.Now.Ticks.ToString());
			}
			//チュートリアルフラグがたっていない場合取得できないボタンを取得できないようにしておく.
			if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 0) {
				//使用不可にする.
				menuButton[1].enabled = false;
				//色もかえておく.
				menuButton[1].defaultColor = setting.ButtonDisEnableColor;
			}
			// Same lock pattern as button 1, keyed on tutorial flag 5. OpenPetWindow also refuses
			// to open while that flag is 0.
			if (PlayerPrefs.GetInt("TrainingTyutorealFlg5") == 0) {
				//使用不可にする.
				menuButton[2].enabled = false;
				//色もかえておく.
				menuButton[2].defaultColor = setting.ButtonDisEnableColor;
			}
			//4-5以降で実施→4-3はクリアは出来る前提.
			if(PlayerPrefs.GetInt("ClearDansion") >= 4){
				// Reached only once ClearDansion is at least 4. This schedules the first fairy
				// appearance 75 to 140 seconds later and shows the login bonus icon if a day has
				// passed.
				CallShowYouseiButton();
				//ログインボーナスの取得をチェック.
				CheckRoginBunas();

			}
			//オート攻撃ボタンはチュートリアル前は隠す.
			if (PlayerPrefs.GetInt("TrainingTyutorealFlg6") == 0) {
				//ボタンをオフにする.
				setting.autoButton.SetActive(false);
			}
			//ミッションの完了チェッカー.
			StartCoroutine("MissionCompChecker");
			//宝箱のバッヂ数をチェック.
			CheckTorejyaBoxBage();
		}
		//数秒後にセーブ→スクリーンショット対策.
		Invoke("Save", 1f);

	}
	//ブースト時間の取得→5分気の可能性があるため、差額を計算してブーストチャージ.
	void CheckBurstButton(){
		//ブーストのチュートリアル.
		if (PlayerPrefs.GetInt("TrainingTyutorealFlg8") == 0) {
			//ブーストボタン説明
			setting.tyutorealControoler.CallShowText(8);
		}
		//バーストボタンを表示.
		burstButtonObj.gameObject.SetActive(true);
		// BurstCount and BurstRechageCount rewrite this timestamp every tick, so the difference
		// measures time since the gauge last changed.
		string bid = PlayerPrefs.GetString("BurstRetyageTime");
		// Example: 10 minutes away is 600 seconds, and 600 / 20 adds 30 boost seconds. The result
		// is then capped at 300 plus abirtyBunas[36].
		long bidDef = Convert.ToInt64(bid);
		//差の分数を測る.
		burstTime = ((DateTime.Now.Ticks - bidDef) / TimeSpan.TicksPerSecond) / 20;
		//保存してある時間を代入.
		GlobalParam.burstTime = PlayerPrefs.GetFloat("BurstTime");
		//バーストボタンの値に足す.
		GlobalParam.burstTime += burstTime;
		//超える場合は最大にする.
		if (GlobalParam.burstTime > 300 + (int)GlobalParam.abirtyBunas[36]) {
			//超える場合は最大値にする.
			GlobalParam.burstTime = 300 + (int)GlobalParam.abirtyBunas[36];
		}
		//遅くしていた場合の処置.
		if(GlobalParam.gameSpeed != 5.0f){
			//バーストが作動していなければチャージを開始する.
			if (!BurstFlg) {
				//20秒後に回復を開始.
				Invoke("StartBurstRetyage", 20);
				//ゲームスピードを設定.
				GlobalParam.gameSpeed = 1.0f;
				//ゲームスピードを再設定.
				Time.timeScale = GlobalParam.gameSpeed;
				//バーストフラグをオフ.
				BurstFlg = false;
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//表示値を編集
					BurstButtonLabel.text = "ブースト" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//表示値を編集
					BurstButtonLabel.text = "Boost" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
			} else {
				//ゲームスピードを設定.
				GlobalParam.gameSpeed = 2.5f;
				//ゲームスピードを再設定.
				Time.timeScale = GlobalParam.gameSpeed;
				//チャージを加算するコルーチンを開始.
				StartCoroutine("BurstCount");
				//バーストフラグをオン
				BurstFlg = true;
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//表示値を編集
					BurstButtonLabel.text = "ブースト中" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//表示値を編集
					BurstButtonLabel.text = "Boost ON" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
				//有効にする.
				burstButtonObj.GetComponent<UIButton>().defaultColor = setting.ButtonActiveColor;
			}
		}
		//もし0以下であればボタンを非アクティブにする.
		if (GlobalParam.burstTime <= 0) {
			//ボタンを非アクティブにする.
			burstButtonObj.enabled = false;
			//ボタン色を使用不可に変更.
			burstButtonObj.defaultColor = setting.ButtonDisEnableColor;
			//ラベル色を使用不可に変更.
			burstButtonObj.GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;
			//ボタン色を使用不可に変更.
			burstButtonObj.GetComponent<UIButton>().defaultColor = setting.ButtonDisEnableColor;
		}
	}
	//回復を開始.
	void StartBurstRetyage(){
		//バーストの回復を開始.
		StartCoroutine("BurstRechageCount");
	}
	/// <summary>
	/// Acts only on frames where the primary button or touch goes down and the game is not paused
	/// (timeScale 0). The camera's forward vector is added to the screen position before
	/// conversion; its z part sets how far from the camera the effect is placed. Each tap emits a
	/// single particle.
	/// </summary>
	void Update()
	{
		//もしマウス左クリックされていて、ポーズ中でなければ.
		if (Input.GetMouseButtonDown(0) && Time.timeScale != 0){
			//クリックした位置を3D上に変換.
			Vector3 tapPos = _camera.ScreenToWorldPoint(Input.mousePosition + _camera.transform.forward * 1);
			//エフェクトの発生位置を変更.
			tapEffect.transform.position = tapPos;
			//再生.
			tapEffect.Emit(1);
		}
	}
	//メニューの開く.
	public void OpenMenuWindow(){

		//ポーズ、自動アタックが有効であれば.
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 2 && !GlobalParam.bossFlg && !GlobalParam.openMenuButtonFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay(1);
			//ポーズを解除.
			Time.timeScale = 1.0f;
			//自動アタックフラグをオンにする.
			GlobalParam.openMenuButtonFlg = true;
			//メニュボタンを非表示に.
			menuOpenButton.SetActive(false);
			//砂時計ボタンを非表示に.
			setting.magicButton.SetActive(false);
			//メニューウィンドウを表示.
			menuWindow.SetActive(true);
			//メニューの移動.
			menuWindow.GetComponent<TweenPosition>().PlayForward();
			//ゴールドWindowの移動.
			goldWindow.GetComponent<TweenPosition>().PlayForward();
			//ジェムWindowの移動.
			gemWindow.GetComponent<TweenPosition>().PlayForward();
			//ペット/スキルボタンが無効になっていた場合は矢印を消す.
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg4") <= 1){
				//ペットボタン
				setting.tyutorealControoler.tyutorealHand[1].SetActive(false);
			}
			//スキルウィンドウを開けるかチェック.
			CheckUnlockSkills();
			//武器スキルを開けるかチェック.
			CheckUnlockWeaponAbirtys();
			//バナー表示.
			setting.adControoler.StartCheckBannerCorutin();

		}
	}
	//メニューを閉じる.
	public void CloseMenuWindow(){
		//ウィンドウを開いていない時に閉じれる.
		if (!GlobalParam.WindowOpenFlg) {
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
			//ポーズを解除.
			Time.timeScale = GlobalParam.gameSpeed;
			//メニューの移動.
			menuWindow.GetComponent<TweenPosition>().PlayReverse();
			//ゴールドWindowの移動.
			goldWindow.GetComponent<TweenPosition>().PlayReverse();
			//ジェムWindowの移動.
			gemWindow.GetComponent<TweenPosition>().PlayReverse();
			//自動アタックフラグをオンにする.
			Invoke("MenuFlgOff", 0.5f);
			//Button非表示.
			Invoke("HideMenuWindow", 0.5f);
			//バナー表示停止.
			setting.adControoler.StopCheckBannerCorutin();
			//広告表示.
			setting.adControoler.ShowAd();
		}
	}
	//オペンフラグを落とす.
	void MenuFlgOff(){
		//ボタンが押せるように変更する.
		GlobalParam.openMenuButtonFlg = false;
	}
	//メニューウィンドを非表示にする.
	public void HideMenuWindow(){
		//砂時計ボタンを表示に.
		if (GlobalParam.MaxMP > 1) {
			//砂時計ボタンを表示に.
			setting.magicButton.SetActive(true);
		}
		//メニュボタンを表示に.
		menuOpenButton.SetActive(true);
		//メニューウィンドウを非表示に.
		menuWindow.SetActive(false);
	}
	//ユニットの表示.
	public void OpenUnitWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg && (PlayerPrefs.GetInt("TrainingTyutorealFlg1") >= 2)){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//プレイヤーのボリュームをあげる.
			playerCamera.SetActive(true);
			//ウィンドウを表示する.
			unitWindow.SetActive(true);
			//メインカメラのライトを消す.
			mainCameraLight.SetActive(false);
			//ユニット詳細ウィンドウを表示する.
			unitWindow.GetComponent<UnitDetealWindow>().ShowUnitDetealWindow();
			//プレイヤーの表示を変更.
			setting.playerControoler.avatar.Play("Idle");
			//チュートリアルが終わっていなかったら
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 2){
				//ユニットの上げ方を非表示にする
				setting.tyutorealControoler.tyutorealHand[2].SetActive(false);
			}

		}
	}
	//ユニットの詳細ウィンドウを閉じる.
	public void CloseUnitWindow(){
		//念のため開けてる時だけ.
		if(!GlobalParam.WindowOpenFlg2){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
			//プレイヤーの最終ステータスを求める.
			setting.playerControoler.GetPlayerState();
			//プレイヤーのカメラを切る.
			playerCamera.SetActive(false);
			//ウィンドウを非表示にする.
			unitWindow.SetActive(false);
			//メインカメラのライトをつける.
			mainCameraLight.SetActive(true);
			//プレイヤーの表示を変更.
			setting.playerControoler.avatar.Play("AttackStandy");
			//ウィンドウを開いたフラグを落とす
			GlobalParam.WindowOpenFlg = false;
			//スキルウィンドウを開けるかチェック.
			CheckUnlockSkills();
		}
	}
	//武器強化の開く.
	public void OpenWeaponWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg){
			//費用が支払える.
			if ((PlayerPrefs.GetInt("TrainingTyutorealFlg4") != 0) || (GlobalParam.haveGem >= ItemData.WeaponDatas[0,1])) {
				//音を鳴らす.
				setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
				//ウィンドウが開いたことを伝える.
				GlobalParam.WindowOpenFlg = true;
				//タレントウィンドウ用カメラを表示
				weaponCamera.SetActive(true);
				//ウィンドウを表示する.
				weaponWindow.SetActive(true);
				//武器アビリティボックスを表示する.
				weaponWindow.GetComponent<WeaponWindow>().InstanceSkillList();
				//武器オブジェクト表示.
				//オブジェクトが読み込んだことがあるかチェック.
				if(weaponObj == null){
					//武器の読み込み.
					GameObject weaponPrefab = Resources.Load("Weapon/Weapon@T" + (PlayerPrefs.GetInt("QuipedArmer6_" + GlobalParam.playerDataIndex))) as GameObject;
					//生成.
					weaponObj = Instantiate(weaponPrefab) as GameObject;
				}else{
					//表示.
					weaponObj.SetActive(true);
				}
				//チュートリアルが終わっていなかったら
				if(PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 1){
					//武器ボタンを隠す
					setting.tyutorealControoler.tyutorealHand[6].SetActive(false);
				}
			}
		}
	}
	//武器強化を閉じる.
	public void CloseWeaponWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//武器リスト表示カメラを非表示にする.
		weaponCamera.SetActive(false);
		//ウィンドウを非表示にする.
		weaponWindow.SetActive(false);
		//タレントウィンドウのオブジェクトを非表示.
		weaponObj.SetActive(false);
		//プレイヤーの最終ステータスを求める.
		setting.playerControoler.GetPlayerState();
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg = false;
		//武器スキルを開けるかチェック.
		CheckUnlockWeaponAbirtys();
	}
	//黄金兵スタートボタンが押された場合.
	public void bossButtoleButton(){
		//メニューが開いていなければ.
		if(!GlobalParam.openMenuButtonFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay(0);
			//現状のフラグ.
			if(GlobalParam.nowStep == GlobalParam.STEP.NORMALBATTLE){
				//三分待機させて、ボス戦闘へ移行
				GlobalParam.nextStep = GlobalParam.STEP.BOSSBATTLESANBUY;
			}else if(GlobalParam.nowStep == GlobalParam.STEP.BOSSBATTLE){
				//逃げるフラグをつける
				GlobalParam.escapeFlg = true;
				//通常戦闘に移行
				GlobalParam.nextStep = GlobalParam.STEP.NORMALBATTLE;
			}
		}

	}
	//アイテム合成ウィンドウを開く.
	public void OpenItemGatyaWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//ウィンドウを表示する.
			itemGatyaWindow.SetActive(true);
			//ウィンドウを表示する.
			itemGatyaWindow.GetComponent<ItemGenerateWindow>().ShowWindow();
		}
	}
	//アイテム合成ウィンドウを閉じる.
	public void CloseItemGatyaWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//ウィンドウを非表示にする.
		itemGatyaWindow.SetActive(false);
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg = false;
		//プレイヤーの最終ステータスを求める.
		setting.playerControoler.GetPlayerState();
		//宝箱のバッヂ数をチェック.
		CheckTorejyaBoxBage();
	}
	//設定ウィンドウを表示.
	public void OpenSettingWindow(){
		//メニューボタンが押せる状態であれば.
		if(!GlobalParam.openMenuButtonFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//メニューを開いたフラグをたてる
			GlobalParam.openMenuButtonFlg = true;
			//設定ウィンドウを表示する.
			settingWindow.SetActive(true);
		}

	}
	//設定ウィンドウを閉じる.
	public void CloseSettingWindow(){
		//ウィンドウを開けていないフラグがたってれば.
		if(!GlobalParam.WindowOpenFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
			//非表示にする.
			settingWindow.SetActive(false);
			//メニューを開いてないフラグをたてる
			GlobalParam.openMenuButtonFlg = false;
		}

	}
	//プレイヤースキルウィンドウを表示.
	public void OpenPlayerSkillWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//ウィンドウを表示する.
			playerSkillWindow.SetActive(true);
			//プレイヤースキルの配置開始.
			playerSkillWindow.GetComponent<PlayerSkillWindow>().ShowPlayerSkillWindow();
		}
	}
	//プレイヤースキルウィンドウを閉じる.
	public void ClosePlayerSkillWindow(){
		//念のため開けてる時だけ.
		if(!GlobalParam.WindowOpenFlg2){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
			//プレイヤースキルウィンドウを閉じる.
			playerSkillWindow.SetActive(false);
			//プレイヤーの最終ステータスを求める.
			setting.playerControoler.GetPlayerState();
			//ウィンドウを開いたフラグを落とす
			GlobalParam.WindowOpenFlg = false;
		}
	}
	//ペットウィンドウを表示.
	public void OpenPetWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg && (PlayerPrefs.GetInt("TrainingTyutorealFlg5") != 0)){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//ペット表示用カメラを表示
			petCamera.SetActive(true);
			//ウィンドウを表示する.
			petWindow.SetActive(true);
			//ウィンドウを表示する.
			petWindow.GetComponent<PetWindow>().InstanceSkillList();
		}
	}
	//ペットウィンドウを閉じる.
	public void ClosePetWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//変更があった可能性があるので手にあたふぇておく.
		setting.petControoler.SetPerPAram();
		//ペットのカメラを非表示にする.
		petCamera.SetActive(false);
		//ウィンドウを非表示にする.
		petWindow.SetActive(false);
		//プレイヤーの最終ステータスを求める.
		setting.playerControoler.GetPlayerState();
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg = false;
	}
	/// <summary>
	/// Unity calls this with false when the app returns to the foreground. Nothing is checked until
	/// the opening has finished, which is marked by the OpningEvenEndFlg key.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		//チュートリアルを開けていれば
		if(PlayerPrefs.HasKey("OpningEvenEndFlg")){
			//停止→再開.
			if(!pauseStatus){
				//遅延して確認する→処理落とす場合.
				Invoke("CallSleepBunasCheck", 0.1f);
			}
		}
	}
	/// <summary>
	/// Login bonus is checked before the idle bonus. ChackSleepBunas reads SleepBunasTime, which
	/// Save rewrites every cycle, so the idle time it finds is the gap since the last save.
	/// </summary>
	void CallSleepBunasCheck(){
		//ログインボーナスの取得をチェック.
		CheckRoginBunas();
		//放置時間のチェック.
		ChackSleepBunas();
	}


	/// <summary>
	/// Works as a toggle on magicWindowOpenFlg. openMenuButtonFlg is raised and then cleared by
	/// OffOpenMenuFlg after 0.1 seconds, which blocks a second tap in that short window. Closing
	/// reverses each learned icon's tween first and deactivates the icons in HideMagicWindow 0.26
	/// seconds later, giving the tweens time to play.
	/// </summary>
	public void OpenMagicWindow(){
		//自動アタックが有効であれば.
		if(!GlobalParam.openMenuButtonFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay(0);
			//自動アタックフラグをオンにする.
			GlobalParam.openMenuButtonFlg = true;
			//すぐは解除しない(kつぁき回避.
			Invoke("OffOpenMenuFlg",0.1f);
			//ついているかどうか.
			if(!magicWindowOpenFlg){
				//テクスチャをオンに.
				setting.magicButton.GetComponent<UIButton>().normalSprite = "btn_energy_f";

				//マジックウィンドを開く.
				magicWindow.SetActive(true);
				//マジックを表示.
				magicWindow.GetComponent<MagicControoler>().ShowMagicWindow();

				//オンに.
				magicWindowOpenFlg = true;

				//幕オートタップチュートリアル表示
				if(setting.tyutorealControoler.tyutorealHand[8].activeSelf){
					//偽らす.
					setting.tyutorealControoler.tyutorealHand[8].SetActive(false);

				}
			}else{
				//遅延して非表示にする.
				Invoke("HideMagicWindow", 0.26f);
				//テクスチャをオフに.
				setting.magicButton.GetComponent<UIButton>().normalSprite = "btn_energy_n";

				//中心魔法を順番非表示.
				for(int i = 0; i < setting.magicControoler.magicIcon.Length; i++){
					//習得しているかチェック.
					if(PlayerPrefs.HasKey("Abirty"+ SkillData.MagicDatas[i, 0] )){
						//フェードアウトしたメニュ購入制中は.
						setting.magicControoler.magicIcon[i].GetComponent<TweenPosition>().PlayReverse();
					}
				}
			}

		}
	}
	//触るフラグを落とす.
	void OffOpenMenuFlg(){
		//メニュー項目をタップ→たまに反応→すぐに再度めにゅーが変わるので遅延させる.
		GlobalParam.openMenuButtonFlg = false;
	}
	//非表示にする.
	void HideMagicWindow(){
		//フラグ解除.
		magicWindowOpenFlg = false;
		//中心魔法を順番非表示.
		for(int i = 0; i < setting.magicControoler.magicIcon.Length; i++){
			//習得しているかチェック.
			if(PlayerPrefs.HasKey("Abirty"+ SkillData.MagicDatas[i, 0] )){
				//一時的に非表示.
				setting.magicControoler.magicIcon[i].gameObject.SetActive(false);
			}
		}
	}
	//プレステージウィンドウを開く.
	public void OpenPrestageWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
		//エピックパーク集めるウィンドウ開く
		PrestageWindow.SetActive(true);
		//ウィンドウを表示.
		PrestageWindow.GetComponent<PreStageWindow>().ShowWindow();
		//ユニットウィンドウを閉じる.
		CloseUnitWindow();
		//ウィンドウを開いたフラグをたてる
		GlobalParam.WindowOpenFlg = true;
	}
	//プレステージウィンドウを閉じる.
	public void ClosePrestageWindow(){
		//念のため開けてる時だけ.
		if(!GlobalParam.WindowOpenFlg3){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
			//プレステージウィンドウを閉じる.
			PrestageWindow.SetActive(false);
			//ウィンドウを開いたフラグを落とす
			GlobalParam.WindowOpenFlg = false;
			//ウィンドウを閉じる時はユニットを表示する.
			OpenUnitWindow();
		}
	}
	//ミッションウィンドウを表示.
	public void OpenMissionWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//ウィンドウを表示する.
			missionWindow.SetActive(true);
			//ウィンドウを表示する.
			missionWindow.GetComponent<MissiontWindowControoler>().InstanceSkillList();
		}
	}
	//ミッションウィンドウを閉じる.
	public void ClosemissionWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//ウィンドウを非表示にする.
		missionWindow.SetActive(false);
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg = false;
		//ミッションの完了数を取得.
		CheckMissionBages();
	}
	//パークウィンドウを表示.
	public void OpenParkWindow(){
		//ウィンドウを開いていない時に開ける.
		if(!GlobalParam.WindowOpenFlg){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg = true;
			//ウィンドウを表示する.
			parkWindow.SetActive(true);
			//ウィンドウを表示する.
			parkWindow.GetComponent<ParkWindowControoler>().InstanceSkillList();
		}
	}
	//パークウィンドウを閉じる.
	public void CloseParkWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//ウィンドウを非表示にする.
		parkWindow.SetActive(false);
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg = false;

	}
	//エフェクト追加ウィンドウを表示.
	public void OpenAddEffectWindow(){
		//念のため開けてる時だけ.
		if(!GlobalParam.WindowOpenFlg2){
			//音を鳴らす.
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			//ウィンドウが開いたことを伝える.
			GlobalParam.WindowOpenFlg2 = true;
			//ウィンドウを表示する.
			addEffectWindow.SetActive(true);
			//プレイヤーカメラを切る
			playerCamera.SetActive(false);
			//ウィンドウを表示する.
			addEffectWindow.GetComponent<AddEffectWindow>().ShowWindow();
		}
	}
	//エフェクト追加ウィンドウを閉じる.
	public void CloseAddEffectWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		//ウィンドウを非表示にする.
		addEffectWindow.SetActive(false);
		//プレイヤーカメラをオンにする.
		playerCamera.SetActive(true);
		//ウィンドウを開いたフラグを落とす
		GlobalParam.WindowOpenFlg2 = false;
	}
	/*************************
	 *レビューウィンドウ.
	 * ***********************/
	//レビューウィンドウを開く.
	public void OpenReviewWindow(){
		//レビュウィンドウを開く.
		reviewWindow.SetActive(true);
		//メニュービュたんを押せなように、フラグをたてる.
		GlobalParam.openMenuButtonFlg = true;
		//音を鳴らす.
		setting.soundController.SoundPlay(1);
	}
	//レビュを開くボタンが押された場合.
	public void JumpReviewSite(){
		//ウィンドウを閉じる.
		CloseReviewWindow();
		//ウェブを別窓で開く.
		Application.OpenURL(reviewURLAndroid);
	}
	//レビュ－ウィンドウを消す
	public void CloseReviewWindow(){
		//音を鳴らす.
		setting.soundController.SoundPlay(0);
		//リバーブルを閉じる.
		reviewWindow.SetActive(false);
		//メニュ－解放
		GlobalParam.openMenuButtonFlg = false;
	}
	/*************************
	 *セーブのコルーチン作動.
	 * ***********************/
	//MPが貯まるのはセーブあと→起動時にチェックすると強いので定期的にセーブ.
	void Save(){
		//プレステージイベント実行中は反応しない.
		if(!GlobalParam.prestageFlg){
			//保有ゴールドをセーブ.
			PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
			//保有ジェムをセーブ.
			PlayerPrefs.SetString("HaveGem", GlobalParam.haveGem.ToString());
			//何度も呼び出すように設置.
			Invoke("Save", 3.0f);
			//MPが貯まっているかチェック
			string mid = PlayerPrefs.GetString("MPRechageTime");
			// MP interval is 60 seconds cut by abirtyBunas[4] percent: at 25, 60 - 15 = 45, so 100
			// elapsed seconds gives 2 MP. When MP is gained the timestamp is reset to now, so the
			// 10 seconds left over are not carried forward. The Invoke that repeats Save sits
			// inside the prestageFlg check, so a call made while that flag is set ends the
			// three-second cycle.
			long midDef = Convert.ToInt64(mid);
			//差の秒数を測る.
			long fixTime = ((DateTime.Now.Ticks - midDef) / TimeSpan.TicksPerSecond) ;
			//リチャージ時間計算.
			int rechageTime = 60;
			//リチャージの計算用.
			rechageTime -= (int)(rechageTime * GlobalParam.abirtyBunas[4] / 100);
			//チャージ値を計算.
			long gainMP = fixTime / rechageTime;
			//超えた分回復できるのであれば回復する.
			if(gainMP > 0){
				//保有している値が上限を超える場合.
				if((long)(GlobalParam.nowMP + gainMP) >= GlobalParam.MaxMP){
					//最大値にする.
					GlobalParam.nowMP = GlobalParam.MaxMP;
				}else{
					//保有している値に加算.
					GlobalParam.nowMP += gainMP;
				}
				//MPを保存.
				PlayerPrefs.SetFloat("NowMP",GlobalParam.nowMP);
				//記録を更新する.
				PlayerPrefs.SetString("MPRechageTime",DateTime.Now.Ticks.ToString());
				//ゲージを変動する.
				setting.magicControoler.ShowMPBar();
			}
			//ギフトミッションのタップ数を取得.
			long tapProgress =	long.Parse(PlayerPrefs.GetString("GiftMissonProgress" + 0));
			//内部データを最新を保存.
			PlayerPrefs.SetString("GiftMissonProgress" + 0, (tapProgress + GlobalParam.tapCount).ToString());
			//タップ数を戻す.
			GlobalParam.tapCount = 0;
			//バーストタイムを測る.
			if(PlayerPrefs.HasKey("DamageBurstTime")){
				// DamageBurstTime holds the tick count at which the effect began.
				string didd = PlayerPrefs.GetString("DamageBurstTime");
				// Elapsed whole minutes are compared with attackBurstTime, and the key is deleted
				// once that many minutes have fully passed. While the key exists, the effect
				// counts as still active.
				long didDD = Convert.ToInt64(didd);
				//差を測る.
				long fixTime2 = ((DateTime.Now.Ticks - didDD) / TimeSpan.TicksPerSecond) / 60;
				//差が超えていたら削除.
				if(fixTime2 > GlobalParam.attackBurstTime){
					//データを削除.
					PlayerPrefs.DeleteKey("DamageBurstTime");
				}
			}
			//反撃のカウンタタイムを測る.
			if(PlayerPrefs.HasKey("AutoACounterTime")){
				// AutoACounterTime follows the same ticks-as-string pattern as DamageBurstTime.
				string didd = PlayerPrefs.GetString("AutoACounterTime");
				// Within autoCounterTime minutes the flag is set to true; past that the key is
				// removed and the flag is cleared. When the key is absent, autoCounterFlg is left
				// as it is.
				long didDD = Convert.ToInt64(didd);
				//差を測る.
				long fixTime2 = ((DateTime.Now.Ticks - didDD) / TimeSpan.TicksPerSecond) / 60;
				//差が超えていたら削除.
				if(fixTime2 > GlobalParam.autoCounterTime){
					//データを削除.
					PlayerPrefs.DeleteKey("AutoACounterTime");
					//フラグを落として戻す.
					GlobalParam.autoCounterFlg = false;
				}else{
					//フラグをたてる.
					GlobalParam.autoCounterFlg = true;
				}
			}
			//放置報酬計算→現状のTICKSをセーブ
			long now = DateTime.Now.Ticks;
			//保存
			PlayerPrefs.SetString("SleepBunasTime" , now.ToString());
			//宝箱のバッヂ数をチェック.
			CheckTorejyaBoxBage();

		}
	}
	//宝箱のバッヂ数をチェック.
	void CheckTorejyaBoxBage(){
		//宝箱が存在すれば.
		if (PlayerPrefs.GetInt("HaveTorejyar") > 0) {
			//値を編集.
			torejyarBoxBage.gameObject.SetActive(true);
			// The badge shows the stored box count and is hidden when the count is 0 or less. Save
			// calls this every cycle, and so do Awake and the closing of the item window.
			torejyarBoxBage.text = PlayerPrefs.GetInt("HaveTorejyar").ToString();
		}else{
			//非表示にする.
			torejyarBoxBage.gameObject.SetActive(false);
		}
	}
	//ログインボーナスの取得をチェック.
	void CheckRoginBunas(){
		//ログインボーナスの取得時間を取得する.
		string ltid = PlayerPrefs.GetString("GetLoginBunasTime");
		//変換.
		long ltidDef = Convert.ToInt64(ltid);
		//差の分数を測る.
		long lfixTime = ((DateTime.Now.Ticks - ltidDef) / TimeSpan.TicksPerSecond) / 60;
		//24時間超過していたら.
		if (lfixTime >= 1440) {
			//ログインボーナスのアイコンを表示する.
			loginBunasButton.SetActive(true);
			//広告チェック.
			if(!checkLoginBunas){
				//ログインボーナスをとったら広告再フレッシュ→最初もとっといて問題なし.
				GoogleMobileAd.LoadInterstitialAd();
				//フラグをたてる.
				checkLoginBunas = true;
			}
		}else{
			//ログインボーナスのアイコンを非表示にする.
			loginBunasButton.SetActive(false);
		}
	}
	//ログインボーナスの取得ウィンドウを表示.
	public void LoginBunasWindowButton(){
		//ボタンがおせるかどうか.
		if(!GlobalParam.openMenuButtonFlg){
			//ログインボーナスウィンドウを表示する.
			loginBunasWindow.SetActive(true);
			//ボタンを押せないフラグをたてる.
			GlobalParam.openMenuButtonFlg = true;
		}
	}
	//ログインボーナスの獲得.
	public void LoginBunasGetButton(){
		//音を鳴らす.
		setting.soundController.SoundPlay(0);
		//ログインボーナスウィンドウを非表示にする.
		loginBunasWindow.SetActive(false);
		//ログインボーナスアイコンを非表示にする.
		loginBunasButton.SetActive(false);
		//トレジャー箱を贈与.
		PlayerPrefs.SetInt("HaveTorejyar", PlayerPrefs.GetInt("HaveTorejyar") + 2);
		//パーク研究のポイントを贈与.
		PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") + 25);
		//ログインボーナスの取得時間を保存.
		long now = DateTime.Now.Ticks;
		//保存
		PlayerPrefs.SetString("GetLoginBunasTime" , now.ToString());
		//ずっと押されている可能性あり.
		GlobalParam.openMenuButtonFlg = false;
		//広告を再生する.
		GoogleMobileAd.ShowInterstitialAd();
	}
	//放置報酬ボタンが表示されているかチェック.
	void ChackSleepBunas(){
		//ミッション8を達成していたらチェック.
		if(PlayerPrefs.GetInt("GiftMissonProgress8") >= 9){
			//保存してある時間を取得する.
			string lid = PlayerPrefs.GetString("SleepBunasTime");
			//変換.
			long lidDef = Convert.ToInt64(lid);
			//差の分数を測る.
			long lfixTime = ((DateTime.Now.Ticks - lidDef) / TimeSpan.TicksPerSecond) / 60 / 3;
			//0分以上であれば.
			if(lfixTime > 0){
				//超過防止.
				if( lfixTime >  6000){
					//6000以上で停止する.
					lfixTime = 6000;
				}
				//リミット以上になった場合は超過分を減らす.
				if(lfixTime > limitSleepGold){
					// lfixTime counts 3-minute blocks and is capped at 6000. Beyond limitSleepGold
					// (720 blocks, which is 36 hours) only a tenth of the extra counts. Example:
					// 3000 blocks become 720 + (3000 - 720) / 10 = 948.
					lfixTime = limitSleepGold +  ((lfixTime - limitSleepGold) / 10);
				}
				//ペット攻撃力.
				double patk = GetState.GetPetATK(PlayerPrefs.GetInt("PetLevel" +GlobalParam.petID));
				//1分あたりのダメージを求める.
				double atkCount = ((patk / GlobalParam.PetAttackTime) * 60);
				//ペットの敵のhpを求める.
				double ehp = EnemyDataBuilder.EnemyBaseHP();
				//ペットの時間あたり撃破数→攻撃回数を超える場合は安全策として攻撃回数に設定する.
				double peteatk = (atkCount / ehp);
				// Kills per minute are capped at attacks per minute, so each attack kills at most
				// one enemy. Example: PetAttackTime 2, attack 500, enemy HP 100 gives 15000 / 100
				// = 150, capped to 60 / 2 = 30. The gold below multiplies this by the 3-minute
				// block count and by the default gold per enemy.
				if(peteatk > (60.0f /  GlobalParam.PetAttackTime)){
					//超える場合は戻す.
					peteatk = (60.0f /  GlobalParam.PetAttackTime);
				}
				//獲得する得るゴールドを求める.セーブされた時間から現在まで.
				double getGold = peteatk * lfixTime * GetState.GetDefaltGetSoul(EnemyDataBuilder.EnemyBaseHP(),0);
				//カードボーナスも計算.
				getGold += (getGold * GlobalParam.abirtyBunas[29]) / 100;
				//今まで貯めた値も加算
				if(PlayerPrefs.GetString("SleepBunasGold") != "0"){
					//今まで貯めた値も加算
					getGold += double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
				}
				//保存.
				if(getGold > 1){
					//ゴールドを保存する.
					PlayerPrefs.SetString("SleepBunasGold",getGold.ToString());
					//ボタンを表示する.
					SleepBunasButton.SetActive(true);
					//経過時間を保存する.
					long now = DateTime.Now.Ticks;
					//保存
					PlayerPrefs.SetString("SleepBunasTime" , now.ToString());
				}
			}else{
				//保存されているか確認.
				if(double.Parse(PlayerPrefs.GetString("SleepBunasGold")) > 1){
					//ボタンを表示する.
					SleepBunasButton.SetActive(true);
				}else{
					//ボタンを非表示にする.
					SleepBunasButton.SetActive(false);
				}
			}
		}

	}
	//放置ボーナスを取得する→取得チェック.
	public void GetSleepBunas(){
		//取得できるかチェック.
		if (!GlobalParam.openMenuButtonFlg) {
			//ボタンを押せなくする.
			SleepBunasButton.SetActive(false);
			//音を鳴らす
			setting.soundController.SoundPlay(0);
			//チュートリアルが終わっていれば獲得させてあげる.
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg9") == 0){
				//説明.
				setting.tyutorealControoler.CallShowText(9);
			}else{
				//報酬を獲得するシーンを行く.
				ShowSleepBunas();
			}
		}
	}
	//放置報酬を獲得する計算.
	public void ShowSleepBunas(){
		//報酬の値を取得する.
		double sleepGold = double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
		//メッセージを編集.
		string message = string.Empty;
		//言語別にセット.
		if (GlobalParam.langage == 0) {
			// The amount is floored only for display. The unfloored sleepGold is added to haveGold
			// below, and the stored amount is then reset to "0" so it cannot be claimed twice.
			message = "ゴールド " + GlobalParam.NumChangeString(setting.Floor(sleepGold) ) + " 獲得";
		} else {
			// English text is used for any langage value other than 0.
			message = "Receive " + GlobalParam.NumChangeString(setting.Floor(sleepGold)) + " Gold";
		}
		//獲得メッセージを表示.
		setting.battleView.ShowGetInfomation(message,0);
		//ゴールドを保存.
		GlobalParam.haveGold += sleepGold;
		//保存.
		PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString() );
		//値を０に戻す.
		PlayerPrefs.SetString("SleepBunasGold","0" );
	}
	//自動攻撃の処置.
	public void AoutoAttackButton(){
		//メニューが開けるかどうか.
		if (!GlobalParam.openMenuButtonFlg) {
			//ボタンが押せないようにする.
			GlobalParam.openMenuButtonFlg = true;
			//すぐは解除しない(kつぁき回避.
			Invoke("OffOpenMenuFlg",0.1f);
			//音を鳴らす.
			setting.soundController.SoundPlay(0);
			//自動攻撃がオンかどうか.
			if(GlobalParam.autoAttack){
				//自動攻撃を担うコルーチンを止める.
				GlobalParam.autoAttack = false;
				//停止→続けたらリセットされる.
				StopCoroutine("AttackAttack");
				//ボタンのラベルの色を変更.
				autoButton.GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;
				//オーとアタックを無効にする.
				PlayerPrefs.SetInt("AutoFlg",0);
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//表示.
					setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text = "オートアタック" + "\nOFF";
				} else {
					//表示.
					setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text = "Auto Attack" + "\nOFF";
				}
			}else{
				//コルーチンチを動かす.
				StartCoroutine("AttackAttack");
				//ボタンのラベルの色を変更.
				autoButton.GetComponentInChildren<UILabel>().color = setting.ButtonEnableColor;
				//オーとアタック.
				GlobalParam.autoAttack = true;
				//オーとアタックを有効にする.
				PlayerPrefs.SetInt("AutoFlg",1);
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//表示.
					setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text = "オートアタック" + "\nON";
				} else {
					//オーとアタック.
					setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text = "Auto Attack" + "\nON";
				}
			}
		}
	}
	//自動アタックを再開させる処置ログイン時用.
	public void StartAutoAttackCrutin(){
		//コルーチンチを動かす.
		StartCoroutine("AttackAttack");
	}
	/*********************************
	 * アタック/
	 *********************************/
	//プレイヤーがアタックする→.
	IEnumerator AttackAttack()
	{
		//ループ.
		while(true)
		{
			//戦闘中であれば攻撃する.
			if(GlobalParam.nowStep == GlobalParam.STEP.BOSSBATTLE || GlobalParam.nowStep == GlobalParam.STEP.NORMALBATTLE  ){
				//プレイヤー攻撃回数減算
				setting.playerControoler.DoAttack();
			}
			//0.1秒.
			yield return new WaitForSeconds(0.1f);
		}
	}

	//代用ボタンが押された場合.
	public void BurstButton(){

		//メニュー開いていたら実行できない
		if (!GlobalParam.openMenuButtonFlg) {
			//バーストフラグがオン化どうか.
			if (BurstFlg) {
				//音を鳴らす.
				setting.soundController.SoundPlay(2);
				//コルーチンを止める.
				StopCoroutine("BurstCount");

				//20秒後に回復を開始.
				CancelInvoke("StartBurstRetyage");
				// The existing invoke is cancelled first so that repeated toggling never queues
				// more than one StartBurstRetyage. Invoke counts scaled time and the speed returns
				// to 1 just below, so the recharge starts 20 seconds later. While boosted,
				// BurstCount waited gameSpeed scaled seconds per point (2.5 at speed 2.5), which
				// is one real second.
				Invoke("StartBurstRetyage",20);

				//ポーズを解除.
				GlobalParam.gameSpeed = 1.0f;
				//ポーズを解除.
				Time.timeScale = GlobalParam.gameSpeed;
				//バーストフラグをオフ.
				BurstFlg = false;
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//文字を更新
					BurstButtonLabel.text = "ブースト" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//文字を更新
					BurstButtonLabel.text = "Boost" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
				//有効にする.
				burstButtonObj.GetComponent<UIButton>().defaultColor = setting.ButtonEnableColor;



			} else {


				//音を鳴らす.
				setting.soundController.SoundPlay(39);
				//ポーズを解除.
				GlobalParam.gameSpeed = 2.5f;
				//ポーズを解除.
				Time.timeScale = GlobalParam.gameSpeed;
				//リチャージ停止.
				StopCoroutine("BurstRechageCount");
				//待っている回復の開始も取り消す.
				CancelInvoke("StartBurstRetyage");
				//バーストフラグをオン
				BurstFlg = true;
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//文字を更新
					BurstButtonLabel.text = "ブースト中" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//文字を更新
					BurstButtonLabel.text = "Boost ON" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
				//有効にする.
				burstButtonObj.GetComponent<UIButton>().defaultColor = setting.ButtonActiveColor;
				//リチャージ時間を測るコルーチンを開始.
				StartCoroutine("BurstCount");

			}
		}
	}
	//ボストカウント
	IEnumerator BurstCount()
	{

			//１秒づつ消費する
		while (true) {
			//タイムをへらす.
			GlobalParam.burstTime --;
			//残り時間を記録する.
			PlayerPrefs.SetFloat("BurstTime",GlobalParam.burstTime);
			//時間も記録する.
			PlayerPrefs.SetString("BurstRetyageTime",DateTime.Now.Ticks.ToString());
			//もし0以下であればバーストを元に戻す.
			if(GlobalParam.burstTime <= 0){
				//ボタンを非アクティブにする.
				burstButtonObj.enabled = false;
				//ボタン色を使用不可に変更.
				burstButtonObj.defaultColor = setting.ButtonDisEnableColor;
				//ラベル色を使用不可に変更.
				burstButtonObj.GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;
				//コルーチンを止める.
				StopCoroutine("BurstCount");
				//ポーズを解除.
				GlobalParam.gameSpeed = 1.0f;
				//ポーズを解除.
				Time.timeScale = GlobalParam.gameSpeed;
				//20秒後に回復を開始.
				Invoke("StartBurstRetyage",20);
				//バーストフラグをオフ.
				BurstFlg = false;
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//文字を更新
					BurstButtonLabel.text = "ブースト" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//文字を更新
					BurstButtonLabel.text = "Boost" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
				//回復するまで使用不可の色.
				burstButtonObj.GetComponent<UIButton>().defaultColor = setting.ButtonDisEnableColor;
			}else{
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//文字を更新
					BurstButtonLabel.text = "ブースト中" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//文字を更新
					BurstButtonLabel.text = "Boost ON" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}

			}
			//ゲームスピードで調整.
			float waitTime = GlobalParam.gameSpeed;
			//メニューが開いている場合はチャージを美液する.
			if(GlobalParam.openMenuButtonFlg){
				//無反応にする.
				waitTime = 1;
			}
			//１秒退避.
			yield return  new WaitForSeconds(waitTime);
		}
	}
	//ボストチャージ
	IEnumerator BurstRechageCount()
	{
		//20秒づつ回復する
		while(true)
		{
			//バーストフラグがオン化どうか.
			if(!BurstFlg){
				//0であれば使用可能にする.
				if(GlobalParam.burstTime == 0){
					//時間経過で使用可能にする.
					burstButtonObj.enabled = true;
					// Matches only when the gauge sits at exactly 0, as BurstCount leaves it. The
					// button is re-enabled before the first point is added, undoing the disabled
					// state BurstCount set.
					burstButtonObj.defaultColor = setting.ButtonEnableColor;
					// The label colour is restored together with the button colour, because
					// BurstCount greyed out both.
					burstButtonObj.GetComponentInChildren<UILabel>().color = setting.ButtonEnableColor;
				}
				//タイムを増やす.
				GlobalParam.burstTime ++;
				//上限を超えていれば.
				if(GlobalParam.burstTime > 300 + (int)GlobalParam.abirtyBunas[36]){
					//超える場合は最大値にする.
					GlobalParam.burstTime = 300 + (int)GlobalParam.abirtyBunas[36];
				}
				//残り時間を記録する.
				PlayerPrefs.SetFloat("BurstTime",GlobalParam.burstTime);
				//時間も記録する.
				PlayerPrefs.SetString("BurstRetyageTime",DateTime.Now.Ticks.ToString());
				//言語別にセット.
				if (GlobalParam.langage == 0) {
					//表示値を編集
					BurstButtonLabel.text = "ブースト" + "\n" + "残り " + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				} else {
					//表示値を編集
					BurstButtonLabel.text = "Boost" + "\n" + ((int)GlobalParam.burstTime / 60).ToString("D2") + ":" + ((int)GlobalParam.burstTime % 60).ToString("D2");
				}
			}
			//20秒退避.
			yield return new WaitForSeconds(20.0f);
		}
	}
	//贈与セール効果.
	void ShowYouseiBunas(){
		//音を鳴らす.
		setting.soundController.SoundPlay(41);


		//ボタンを表示する.
		youseiObj.SetActive(true);
		//セール開くまでの時間へコルーチン解除.
		CancelInvoke("ShowYouseiBunas");
		//妖精は40秒間
		Invoke("HideYouseiObj",40.0f);
		//アップアニメーションを繰り返す
		youseiObj.GetComponent<TweenScale>().PlayForward();

	}
	//贈与セール効果の非表示.
	void HideYouseiObj(){
		//コルーチン解除.
		CancelInvoke("HideYouseiObj");
		//次の機会.
		CallShowYouseiButton();
		//ボタンを非表示.
		Invoke("HideYouseiButton", 0.25f);
		//再生.
		youseiObj.GetComponent<TweenScale>().PlayReverse();
	}
	//贈与セール効果のコール.
	public void CallShowYouseiButton(){
		//ランダム計算.
		float delay = UnityEngine.Random.Range(75,140);
		//セール開くまでの時間へコルーチン解除.
		CancelInvoke("ShowYouseiBunas");
		//セール開くまでの時間をセットする.
		Invoke("ShowYouseiBunas",delay);
	}
	//ボタンを非表示.
	void HideYouseiButton(){
		//ボタンを非表示.
		youseiObj.SetActive(false);
	}
	//ボタンを押された際の処理→広告表示→メニューを開く.
	public void OpenYouseiButton(){
		//メニュー開いていなければ開く.
		if(!GlobalParam.openMenuButtonFlg){
			//広告を出す確率.
			int adChance = 20  + (ADMoviewViewCount * 5);
			//妖精を消しておく.
			HideYouseiObj();
			//乱数で広告再生するか.
			if(UnityEngine.Random.Range(0, 100) < adChance){
				//初期化.
				ADMoviewViewCount = 0;
				//広告奨励ウィンドウを表示する.
				setting.youseiWindow.youseiWindow.SetActive(true);
				//広告再生か切断かみる、
				setting.youseiWindow.ShowAdBunas();
				//メニューを開いたフラグをたてる
				GlobalParam.openMenuButtonFlg = true;
			}else{
				//広告再生数を加算.
				ADMoviewViewCount ++;
				//通常のボーナスを獲得.
				setting.youseiWindow.GetNormalBunas();

			}
		}
	}
	//広告奨励ウィンドウを閉じる.
	public void CloseYouseiButton(){
		//一応表示されていないかチェックしてから
		if (!setting.youseiWindow.AdMovieShowFlg) {
			//広告奨励ウィンドウを非表示にする.
			setting.youseiWindow.youseiWindow.SetActive(false);
			//メニューを開いたフラグを落とす
			GlobalParam.openMenuButtonFlg = false;
		}
	}
	//ミッションのチェック.
	IEnumerator MissionCompChecker(){
		// Started once from Awake by its string name, so StopCoroutine("MissionCompChecker") can
		// stop it. WaitForSeconds uses scaled time, so the 8-second poll runs faster during boost.
		while(true){
			// ClosemissionWindow also calls this, so the badge updates at once after a reward is
			// taken instead of waiting for the next poll.
			CheckMissionBages();
			// At speed 2.5 the 8-second wait lasts 3.2 real seconds.
			yield return new WaitForSeconds(8.0f);
		}
	}
	//ミッションの完了数確認.
	void CheckMissionBages(){
		//完了、未獲得の数を初期化.
		missionBageCount = 0;
		//条件に一致していたらバッチ新規.
		for(int i = 0; i < MissionData.GiftMissionDatas.GetLength(0); i++){
			//クリアファスをチェックするために分けている.
			int clearCount = PlayerPrefs.GetInt("GiftMissonClear" + i);
			//ミッションがうけとれない時は省く.
			if (PlayerPrefs.GetInt("GiftMissonClear" + i) < 5) {
				//ゴールド系であるかチェックする.
				if(MissionData.GiftMissionDatas[i,10] == 1){
					//タプ数を取得する.
					string tapCount = PlayerPrefs.GetString("GiftMissonProgress" + i);
					//クリア地のデータがtapCount以下であれば.
					if( long.Parse(tapCount) >= MissionData.GiftMissionDatas[i, (clearCount * 2)]){
						//バッジ数を分if歯数.
						missionBageCount ++;
					}

				}else{
					//クリア地のデータが進捗以下であれば.
					if( PlayerPrefs.GetInt("GiftMissonProgress" + i) >= MissionData.GiftMissionDatas[i, (clearCount * 2)]){
						//バッジ数を分if歯数.
						missionBageCount ++;
					}
				}

			}
		}
		// The count includes only missions with a clear stage below 5. Each one's progress is
		// compared with the threshold in column clearCount * 2 (stage 2 reads column 4). Missions
		// whose column 10 equals 1 store progress as a long in a string; all others store an int.
		if(missionBageCount > 0){
			//ラベルを表示.
			missionBage.gameObject.SetActive(true);
			//値を編集.
			missionBage.text = missionBageCount.ToString();
		}else{
			//非表示
			missionBage.gameObject.SetActive(false);
		}
	}

	//スキルの郊外日のチェック.
	void CheckUnlockSkills(){
		//バッチ数初期化.
		GlobalParam.skillBage = 0;
		//条件に一致していたらバッチ新規.
		for(int i = 0; i < SkillData.SkillDatas.GetLength(0); i++){
			//習得していないか.
			if(!PlayerPrefs.HasKey("Abirty"+ i) && (i != 2)){
				//ユニットレベル+1と比べて、一致していたらです.マジック魔法だけはゆるく判定１つ前のレベルで1000ゴールドあれば大丈夫
				if( SkillData.SkillDatas[i, 0]  <= (PlayerPrefs.GetInt("unitLevel" +GlobalParam.playerDataIndex) + 1) ){
					//スキル値を取得する.
					int sPrice;
					//魔法の場合は1000でできる.
					if (i == 0) {
						//富をひとつ先までの値にする.
						sPrice = 50;
					} else if(i == 8) {
						//富をひとつ先までの値にする.
						sPrice = 1000;
					} else {
						//固有の場合は安くもなれるので半分.
						sPrice = SkillData.SkillDatas[i,1] / 2;
					}
					//所持ゴールドが、足りていれば.
					if(GlobalParam.haveGold >= sPrice){
						//バッジ数を分if歯数.
						GlobalParam.skillBage ++;
					}
				}

			}
		}
		//バッチをラベルにセットする.
		if(GlobalParam.skillBage > 0){
			//ラベルを表示.
			setting.skillBage.gameObject.SetActive(true);
			//値を編集.
			setting.skillBage.text = GlobalParam.skillBage.ToString();
		}else{
			//非表示
			setting.skillBage.gameObject.SetActive(false);
		}
	}
	//武器アビリティのチェック.
	void CheckUnlockWeaponAbirtys(){

		// The badge gets one count when the next weapon upgrade is affordable in gems, plus one
		// for each ability of the equipped weapon that is unlocked, below its max level in column
		// 8 and affordable. Abilities run from column 6 for column 5 entries: 10 and 3 cover
		// abilities 10, 11 and 12.
		GlobalParam.weaponBage = 0;
		//データ番変換→装備データのみINT型をsられているため.
		//武器のレベルアップ費用
		if(ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"),4] > (PlayerPrefs.GetInt("WeapnLevel" +GlobalParam.playerDataIndex) + 1)  ||  (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"),4] == -1)) {

			//武器にかかる金額を求める.
			int weaponGem = (int)((ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"),0])+(ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"),1] * (PlayerPrefs.GetInt("WeapnLevel"+ GlobalParam.playerDataIndex) + 1)));
			//足りるかどうか.
			if(GlobalParam.haveGem >= weaponGem){
				//バッジ数を分if歯数.
				GlobalParam.weaponBage ++;
			}
		}else{
			//武器にかかる金額を求める.
			int weaponGem = (int)(ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"),7]);
			//足りるかどうか.
			if(GlobalParam.haveGem >= weaponGem){
				//バッジ数を分if歯数.
				GlobalParam.weaponBage ++;
			}

		}
		//上限に達していない確認武器アビリティのチェック.
		for(int i = (int)ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_" + GlobalParam.playerDataIndex),6]; i < (int)(ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_" + GlobalParam.playerDataIndex),6] + ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_" + GlobalParam.playerDataIndex),5]); i++){
			//レベル達成しているか対象武器外で、かつ最大レベルに達していなければ計算.
			if(((ItemData.WeaponSkillDatas[i,0] <= (PlayerPrefs.GetInt("WeapnLevel"+ GlobalParam.playerDataIndex) + 1)) || (ItemData.WeaponSkillDatas[i,7] < PlayerPrefs.GetInt("WeponNum"))) && (ItemData.WeaponSkillDatas[i,8] != PlayerPrefs.GetInt("WeaponAbirty" +i))) {
				//所持しているかどうか.
				int abirtyGold = 0;
				// An unlearned ability costs column 1. A learned one costs column 1 plus column 2
				// times its stored level: 5 + 2 × 3 = 11 gems at level 3.
				if(!PlayerPrefs.HasKey("WeaponAbirty" +i)){
					//習得していない場合はそのままで.
					abirtyGold = (int)ItemData.WeaponSkillDatas[i,1];
				}else{
					//習得している場合はレベルに応じて加算.
					abirtyGold = (int)(ItemData.WeaponSkillDatas[i,1] + (ItemData.WeaponSkillDatas[i,2] * (PlayerPrefs.GetInt("WeaponAbirty" +i))));
				}
				//足りるかどうか.
				if(GlobalParam.haveGem >= abirtyGold){
					//バッジ数を分if歯数.
					GlobalParam.weaponBage ++;
				}
			}
		}
		//バッチをラベルにセットする.
		if(GlobalParam.weaponBage > 0){
			//ラベルを表示.
			setting.weaponBage.gameObject.SetActive(true);
			//値を編集.
			setting.weaponBage.text = GlobalParam.weaponBage.ToString();
		}else{
			//非表示
			setting.weaponBage.gameObject.SetActive(false);
		}
	}

}
