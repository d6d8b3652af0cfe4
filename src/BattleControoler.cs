/*
 * Runs the battle scene as a step machine over GlobalParam.nowStep and nextStep. Awake spawns a
 * random floor background and requests a normal battle. Each Update either runs per-frame logic
 * for the current step while nextStep is NONE, or runs the one-time entry work for a requested
 * step and then makes it current. Enemies are spawned through delayed Invoke calls into
 * BuildEnemy, which fills slots in the shared setting.enemyControoler array. Clearing a stage
 * whose number is a multiple of bossHPKeisuuBetweenStage saves gold and gems and loads the Dungeon
 * scene.
 */
using UnityEngine;
using System.Collections;

public class BattleControoler : MonoBehaviour {

	//設定管理クラスの取得
	private SettingManerger setting;

	//残り時間を増やす処理用変数
	private float gameClearAddTime;

	//ペットオブジェクト
	public GameObject petObj;

	//ステージ表示用
	public UILabel stageLabel;

	private void Awake(){
		setting = GameObject.FindWithTag ("Setting").GetComponent<SettingManerger> ();
		// EnemyDataBuilder gets the same settings through a static field before any step entry
		// calls InstanceEnemyData or EnemyChoice.
		EnemyDataBuilder.setting = setting;

		// Requesting NORMALBATTLE here makes the first Update run the normal-battle entry work.
		GlobalParam.nextStep = GlobalParam.STEP.NORMALBATTLE;

		//背景用
		//最大背景枚数
		int maxframMun = 2;
		// The background pool starts at 2 and grows by one per 10 cleared dungeons, capped at 19.
		// For example, ClearDansion 35 gives 2+3=5, so floorNum is 0 to 4 because the integer
		// Random.Range excludes its max.
		if (maxframMun + PlayerPrefs.GetInt ("ClearDansion")/10 < 19)
			maxframMun += PlayerPrefs.GetInt ("ClearDansion")/10;
		else
			maxframMun = 19;
		//背景用番号決定
		int floorNum = Random.Range (0,maxframMun);
		GameObject fram = Resources.Load ("Floor/Floor_" + floorNum) as GameObject;
		//位置を微調整
		Vector3 pasos  = new Vector3 (fram.transform.position.x,fram.transform.position.y - 0.3f,fram.transform.position.z);
		Object.Instantiate (fram,pasos,fram.transform.rotation);
	}

	void Update () {
		// While no step is requested, the current step runs its per-frame logic. A step set here
		// takes effect on the next frame through the else branch.
		if (GlobalParam.nextStep == GlobalParam.STEP.NONE) {
			switch (GlobalParam.nowStep) {
			// The boss intro lasts one frame: its entry work has already run, so it immediately
			// requests the real boss battle.
			case GlobalParam.STEP.BOSSBATTLESANBUY:
				GlobalParam.nextStep = GlobalParam.STEP.BOSSBATTLE;
				break;
			case GlobalParam.STEP.BOSSBATTLE:
				// The boss timer counts down only once the boss in slot 0 exists and its stanbyFlg
				// is set. When the timer drops below zero, the step becomes GAMEOVER.
				if (setting.enemyControoler [0] != null) {
					if (setting.enemyControoler [0].stanbyFlg) {
						GlobalParam.bossBattleTime -= Time.deltaTime;
						if (GlobalParam.bossBattleTime < 0)
							GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
						else
							setting.battleView.ShowBossBattleTimeBar ();
					}
				}
				break;
			case GlobalParam.STEP.GAMEOVER:
				// Game over immediately requests a new normal battle, whose reset rebuilds the
				// mission from saved progress.
				GlobalParam.nextStep = GlobalParam.STEP.NORMALBATTLE;
				break;
			case GlobalParam.STEP.GAMECLEAR:
				// Two seconds after a clear, the next step is chosen. With an interval of 10,
				// clearing mission 9 (stage 10) loads the Dungeon scene 0.25 s later, and other
				// missions start the next normal battle.
				gameClearAddTime += Time.deltaTime;
				if (gameClearAddTime > 2.0f) {
					gameClearAddTime = 0;
					if ((GlobalParam.StartMissionID + 1) % GlobalParam.bossHPKeisuuBetweenStage == 0) {
						Invoke ("LoadSean", 0.25f);
					}else
						GlobalParam.nextStep = GlobalParam.STEP.NORMALBATTLE;
				}
				break;
			}
		} else {
			switch (GlobalParam.nextStep) {
			case GlobalParam.STEP.NORMALBATTLE:
				// The reset sets StartMissionID to ClearDansion+1, so the label and boss-stage
				// checks below use the new mission.
				GameDataReset ();
                setting.gameControoler.menuOpenButton.SetActive(true);
                setting.battleView.bossBattleTimeBar.gameObject.SetActive (false);
				setting.bossBattleButton [0].SetActive (false);
				setting.bossBattleButton [2].SetActive (true);
				stageLabel.gameObject.SetActive (true);
				stageLabel.text = "STAGE " + (GlobalParam.StartMissionID +1);
				// When this mission equals the saved PreClearMissonID, boss button 1 is shown
				// instead of the boss-appearance bar.
				if (PlayerPrefs.GetInt ("PreClearMissonID") == GlobalParam.StartMissionID) {
					setting.bossBattleButton [1].SetActive (true);
					setting.battleView.bossApeerBar.gameObject.SetActive (false);
				} else {
					setting.bossBattleButton [1].SetActive (false);
					setting.battleView.bossApeerBar.gameObject.SetActive (true);
					setting.battleView.ShowBossApperBar ();
				}
				// Spawns are staggered by 0.15 s. With maxEnemyNum 3, BuildEnemy runs at 0, 0.15
				// and 0.30 s.
				float spawnDelay = 0;
				for (int i = 0; i < GlobalParam.maxEnemyNum; i++) {
					AddEnemy (spawnDelay);
					spawnDelay += 0.15f;
				}
				// escapeFlg is set on game over, so after a restart the opening text 0 is skipped
				// once and the flag is cleared.
				if (GlobalParam.escapeFlg) {
					GlobalParam.escapeFlg = false;
				} else {
					setting.battleView.ShowGameText (0);
				}
				if ((GlobalParam.StartMissionID + 1) % GlobalParam.bossHPKeisuuBetweenStage == 0) {
					setting.soundController.CallBGMChange(2);
				} else {
					setting.soundController.CallBGMChange(0);
				}
				//チュートリアル再生
				if (PlayerPrefs.GetInt ("TrainingTyutorealFlg0") == 0) {
					Invoke ("CallTyutoreal1", 1f);
				} else if (PlayerPrefs.GetInt ("TrainingTyutorealFlg6") == 0 && GlobalParam.StartMissionID >= 1) {
					Invoke ("CallTyutoreal6", 1f);
				} else if (PlayerPrefs.GetInt ("TrainingTyutorealFlg5") == 0 && GlobalParam.StartMissionID == 10) {
					Invoke ("CallTyutoreal5", 1f);
				}
				setting.magicControoler.ShowMPBar ();
				break;
			case GlobalParam.STEP.BOSSBATTLESANBUY:
				setting.soundController.CallBGMStop ();
				// bossFlg makes the next BuildEnemy create the boss. The time limit is
				// bossBattleMaxTime plus ability bonus 24, truncated to an int.
				GlobalParam.bossFlg = true;
				GlobalParam.bossBattleTime = GlobalParam.bossBattleMaxTime + (int)GlobalParam.abirtyBunas [24];
				stageLabel.gameObject.SetActive (false);
				setting.battleView.bossApeerBar.gameObject.SetActive (false);
				setting.battleView.bossBattleTimeBar.gameObject.SetActive (true);
                setting.gameControoler.menuOpenButton.SetActive(false);
				setting.bossBattleButton [0].SetActive (true);
				setting.bossBattleButton [1].SetActive (false);
				setting.bossBattleButton [2].SetActive (false);
				setting.battleView.ShowBossBattleTimeBar ();
				setting.bossHPBar.value = 1;
				setting.bossHPBarLabel.gameObject.SetActive (false);
				// Regular enemies are destroyed and pending BuildEnemy invokes are cancelled, so
				// no queued regular spawn fires once the boss phase starts.
				for (int i = 0; i < setting.enemyControoler.GetLength (0); i++) {
					if(setting.enemyControoler [i] != null){
						setting.enemyControoler [i].stanbyFlg = false;
						setting.enemyControoler [i].DestroyObj ();
					}
				}
				setting.battleView.ShowGameText (1);
				setting.counterChainObj.SetActive (false);
				GlobalParam.counterChain = 0;
				CancelInvoke ("BuildEnemy");
				break;
			case GlobalParam.STEP.BOSSBATTLE:
				//BGMを変えてボスを呼び出す
				if ((GlobalParam.StartMissionID + 1) % GlobalParam.bossHPKeisuuBetweenStage == 0) {
					setting.soundController.CallBGMChange(3);
				} else {
					setting.soundController.CallBGMChange(1);
				}
				AddEnemy (1.0f);
				break;
			case GlobalParam.STEP.GAMECLEAR:
				setting.soundController.CallBGMStop ();
				setting.soundController.SoundPlay (7);
				// Progress is saved only when this mission is beyond the stored ClearDansion. The
				// boss bar value saved here is what the next reset loads into clearpoint.
				if (PlayerPrefs.GetInt ("ClearDansion") < GlobalParam.StartMissionID) {
					PlayerPrefs.SetInt ("ClearDansion", GlobalParam.StartMissionID);
					PlayerPrefs.SetInt ("BossApperBar", GlobalParam.clearMaxpoint);
					if (GlobalParam.StartMissionID > PlayerPrefs.GetInt ("GiftMissonProgress8")) {
						PlayerPrefs.SetInt ("GiftMissonProgress8", GlobalParam.StartMissionID);
						// An interstitial ad loads when mission+2 is a multiple of the interval
						// and the mission is past 10. For example, with an interval of 10, mission
						// 18 qualifies.
						if ((GlobalParam.StartMissionID +2) % GlobalParam.bossHPKeisuuBetweenStage == 0 && GlobalParam.StartMissionID > 10) {
							GoogleMobileAd.LoadInterstitialAd ();
						}
					}
				}
				setting.battleView.ShowGameText (2);
				break;
			case GlobalParam.STEP.GAMEOVER:
				setting.soundController.CallBGMStop ();
				stageLabel.gameObject.SetActive (true);
				for (int i = 0; i < setting.enemyControoler.GetLength (0); i++) {
					if(setting.enemyControoler [i] != null){
						setting.enemyControoler [i].stanbyFlg = false;
						setting.enemyControoler [i].DestroyObj ();
					}
				}
				setting.battleView.ShowGameText (3);
				// This flag makes the next normal-battle entry skip game text 0.
				GlobalParam.escapeFlg = true;
				break;
			}
			// The requested step becomes current and the request is cleared, so each step's entry
			// work runs once per request.
			GlobalParam.nowStep = GlobalParam.nextStep;					//現在のステップを登録
			GlobalParam.nextStep = GlobalParam.STEP.NONE;			//ネクストステップをNONEに
		}
	}

	private void LoadSean(){
		// Gold and gem totals are written to PlayerPrefs as strings before the scene changes.
		PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
		PlayerPrefs.SetString("HaveGem",GlobalParam.haveGem.ToString());
		Application.LoadLevel ("Dungeon");
	}

	private void GameDataReset(){
		//戦闘用フラグをリセット
		GlobalParam.bossFlg = false;
		GlobalParam.enemyAttackStarttime = 0;
		GlobalParam.paryAttackFlg = false;
		GlobalParam.voidAttackFlg = false;
		GlobalParam.clearpoint = 0;
		GlobalParam.bossFlg = false;
		GlobalParam.bossBattleTime = 0;
		GlobalParam.clearpoint = PlayerPrefs.GetInt ("BossApperBar");
		// The mission is always one past the highest cleared dungeon, so a restart begins at the
		// next uncleared stage.
		GlobalParam.StartMissionID = PlayerPrefs.GetInt ("ClearDansion") + 1;
		GlobalParam.enemyAttackNum = 0;
		GlobalParam.counterChain = 0;
		GlobalParam.gemDropRetyageCount = 0;
		setting.counterChainObj.SetActive (false);
		for (int i = 0; i < setting.enemyControoler.GetLength (0); i++) {
			if(setting.enemyControoler [i] != null){
				setting.enemyControoler [i].stanbyFlg = false;
				setting.enemyControoler [i].DestroyObj ();
			}
		}
		//敵情報のディープコピー
		EnemyDataBuilder.InstanceEnemyData ();

		//同じ時に出る敵の数
		if (PlayerPrefs.GetInt ("ClearDansion") < 4)
			GlobalParam.maxEnemyNum = 1;
		else if(PlayerPrefs.GetInt ("ClearDansion") < 49)
			GlobalParam.maxEnemyNum = 2;
		else
			GlobalParam.maxEnemyNum = 3;

		// The pet is shown once GiftMissonProgress8 reaches 9.
		if (PlayerPrefs.GetInt ("GiftMissonProgress8") >= 9) {
			petObj.SetActive (true);
		} else {
			petObj.SetActive (false);
		}
	}

	//タイムを指定して敵を呼び出す処理
	public void AddEnemy(float addTime){
		// Spawning is deferred through Invoke, so the boss entry's CancelInvoke("BuildEnemy") can
		// drop every pending spawn.
		Invoke ("BuildEnemy",addTime);
	}

	//敵呼び出し
	private void BuildEnemy(){

		bool btFlg = false;
		if (GlobalParam.bossFlg) {			//ボス戦なら
			int nowArea = GlobalParam.StartMissionID % MissionData.AreaDatas.GetLength(0);
			GameObject bossEne = Instantiate (setting.bossEnemyObj);
			// The boss scale is multiplied by a percent from column 1, so 150 gives 1.5x. The
			// tween target is then set to that final scale.
			bossEne.transform.localScale *= (MonsterData.BossMonstarDBData [PlayerPrefs.GetInt ("BossEnemyID"), 1]/100f);
			bossEne.GetComponent<TweenScale> ().to = bossEne.transform.localScale;
			bossEne.GetComponent<EnemyControoler> ().enemyID = PlayerPrefs.GetInt ("BossEnemyID");
			bossEne.GetComponent<EnemyControoler> ().setting = setting;
			bossEne.GetComponent<EnemyControoler> ().dataIndex = 0;
			// The boss always takes slot 0 with dataIndex 0, which is the slot the boss timer in
			// Update checks.
			setting.enemyControoler [0] = bossEne.GetComponent<EnemyControoler> ();
			btFlg = true;
		}
		if(!btFlg) {	//通常敵
			// A regular enemy fills the first empty slot. choice[0] is its enemy ID and choice[1] picks
			// the prefab.
			for (int i = 0; i < setting.enemyControoler.GetLength (0); i++) {
				if (setting.enemyControoler [i] == null) {
					int[] choice = EnemyDataBuilder.EnemyChoice();
					GameObject enemy = Instantiate (setting.enemyObj[choice[1]]);
					// Regular enemies are scaled the same way from MonstarDBData, and each one's
					// dataIndex is the slot it fills.
					enemy.transform.localScale *= (MonsterData.MonstarDBData [choice[0], 1]/100f);
					enemy.GetComponent<TweenScale> ().to = enemy.transform.localScale;
					setting.enemyControoler [i] = enemy.GetComponent<EnemyControoler> ();
					enemy.GetComponent<EnemyControoler> ().enemyID = choice[0];
					enemy.GetComponent<EnemyControoler> ().setting = setting;
					enemy.GetComponent<EnemyControoler> ().dataIndex = i;
					btFlg = true;

					break;
				}
			}
		}

		// When every slot is occupied, the spawn is retried every 0.5 s until a slot frees up.
		if (!btFlg)
			AddEnemy (0.5f);
	}

	/// <summary>
	/// Tutorial 0 stays open until the coroutine below sees enough attack progress.
	/// </summary>
	private void CallTyutoreal1(){
		setting.tyutorealControoler.CallShowText (0);
		//ここからプレイヤー攻撃して初めて終了
		StartCoroutine ("CheckTyutorealTap");
	}

	private void CallTyutoreal5(){
		setting.tyutorealControoler.CallShowText (5);
	}

	private void CallTyutoreal6(){
		setting.tyutorealControoler.CallShowText (6);
	}

	//タップしているか
	private IEnumerator CheckTyutorealTap(){
		while(true){
			// The check runs every 0.1 s. Once GiftMissonProgress0 parsed as a long exceeds 5, the
			// tutorial hand is hidden.
			if (long.Parse (PlayerPrefs.GetString ("GiftMissonProgress0"))> 5) {
				//チュートリアル終了
				StopCoroutine ("CheckTyutorealTap");
				setting.tyutorealControoler.tyutorealHand [0].SetActive (false);
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
}
