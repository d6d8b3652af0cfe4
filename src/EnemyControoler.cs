/*
 * Runs one enemy in battle, from its spawn to its removal. Start gets stats from EnemyDataBuilder,
 * places the enemy facing the player and marks it ready after 0.1 s. Once the enemy is chosen as
 * an attacker, a coroutine polls every 0.1 s. When its countdown runs out, it queues a telegraphed
 * attack through Invoke calls (animation, effect, optional auto counter and tutorial, then
 * impact). Shared GlobalParam flags tell the player side which of two attack kinds is coming.
 * SetDamage lowers HP and updates the boss or slot bar; at zero, Dead cancels pending invokes and
 * grants gems, gold and progress, and DestroyObj later frees the slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemyControoler : MonoBehaviour {
	
	/// <summary>
	/// Animator on this object; every attack, damage and death motion is played through it.
	/// </summary>
	protected Animator avatar;
	protected Animator avatar2;

	//-----------------------------
	// パブリック変数宣言
	//-----------------------------
	public SettingManerger setting;
	public Transform		_tramsForm;
	public int enemyID;
	/// <summary>
	/// Filled by EnemyDataBuilder.BuildEnemyData; the HP/MaxHP ratio drives the boss bar or slot
	/// bar.
	/// </summary>
	public double HP;
	public double MaxHP;
	/// <summary>
	/// Seconds from the start of Attack01 or Attack02 to its hit, taken from table values divided
	/// by 100.
	/// </summary>
	public float attackInpactTime1;
	public float attackInpactTime2;

	public int rank;
	/// <summary>
	/// Slot index shared with setting.enemyPos, energyBar and energyBarFollowObject.
	/// </summary>
	public int dataIndex;
	public bool stanbyFlg = false; //戦闘可能か
	/// <summary>
	/// Base interval in seconds between attacks.
	/// </summary>
	public float attackTimte;
	/// <summary>
	/// Point near the mesh bounds centre; the attack effect and dropped gold spawn here.
	/// </summary>
	public Vector3 centerPos;
	/// <summary>
	/// Set by EnemyDataBuilder.DoCheck when this enemy takes an attacker place; only then is
	/// AttackCheck started.
	/// </summary>
	public bool attackerFlg;	//攻撃者フラグ
	//-----------------------------
	// プライベート変数宣言
	//-----------------------------
	float upDatatime = 0.1f;
	/// <summary>
	/// Seconds left until the next attack; each AttackCheck tick reduces it by upDatatime.
	/// </summary>
	float attackAddTimte;
	bool attackFlg;
	/// <summary>
	/// True from DoattackMotion until DoAttackInpact; while set, SetDamage skips TakeDamage so the
	/// attack motion keeps playing.
	/// </summary>
	bool AttackMotionFlg;
	/// <summary>
	/// Set once in Dead; it stops further attacks and delayed attack animations, and keeps Dead
	/// from running twice.
	/// </summary>
	public bool deadFlg;
	/// <summary>
	/// Number of pickup sounds that GetGoldSoundPlay and GetGemSoundPlay play.
	/// </summary>
	int goldCount;
	int gemCount;
	
	// Use this for initialization
	void Start () {
		avatar = GetComponent<Animator>();
		_tramsForm = GetComponent<Transform>();
		// BuildEnemyData reads enemyID, so enemyID must already hold the table row before Start
		// runs.
		EnemyDataBuilder.BuildEnemyData(this);

		// The first wait is only the base interval, without the random spread added later.
		attackAddTimte = attackTimte;
		
		//------------------
		// 初期ポジション設定
		//------------------
		if(GlobalParam.bossFlg){
			_tramsForm.position = setting.bossPos; 	// 画面の外
		}else{
			_tramsForm.position = setting.enemyPos[dataIndex]; 	// 画面の外
		}
		
		//------------------
		// 正面を向く
		//------------------
		_tramsForm.LookAt(setting.playerControoler._transform);

		// Lifted 0.5 on y and moved 0.5 back on z; GetCenterPos recomputes it after 1 s without
		// the y lift, once the mesh has moved.
		centerPos = GetComponentInChildren<SkinnedMeshRenderer>().bounds.center;
		centerPos = new Vector3(centerPos.x,centerPos.y + 0.5f,centerPos.z - 0.5f);

		// The enemy counts as ready only 0.1 s after spawning.
		Invoke("StanbyOK",0.1f);
		Invoke("GetCenterPos",1);
		if(GlobalParam.bossFlg){
			setting.bossHPBarLabel.gameObject.SetActive(true);

			if(GlobalParam.langage == 0){
				// Shows the name and max HP, in Japanese when langage is 0.
				setting.bossHPBarLabel.text = MonsterData.MonstarNameJp[enemyID] + " : " + GlobalParam.NumChangeString(MaxHP);
			}else{
				setting.bossHPBarLabel.text = MonsterData.MonstarNameEN[enemyID] + "  " + GlobalParam.NumChangeString(MaxHP);
			}
		}
		// Runs on every spawn so a new enemy can fill a free attacker place.
		EnemyDataBuilder.ChoiceAttackEnemy();
	}
	
	//---------------------
	// 攻撃チェックを開始
	//---------------------
	public void StartCrutin(){
		// DoCheck calls this once, when it sets attackerFlg.
		StartCoroutine("AttackCheck");
	}

	void GetCenterPos(){
		centerPos = GetComponentInChildren<SkinnedMeshRenderer>().bounds.center;
		centerPos = new Vector3(centerPos.x,centerPos.y,centerPos.z - 0.5f);
	}

	void StanbyOK(){
		stanbyFlg = true;
	}
	//-----------------
	// 攻撃チェック
	//-----------------
	IEnumerator AttackCheck(){
		// The loop runs for the life of the object. The countdown only advances in a battle step,
		// while alive, with enemy attacks on and game speed at most 1, and once the tutorial kill
		// count has reached 2.
		while(true){
			if(GlobalParam.nowStep == GlobalParam.STEP.BOSSBATTLE || GlobalParam.nowStep == GlobalParam.STEP.NORMALBATTLE){
				if(!attackFlg && !deadFlg && GlobalParam.enemyAttackFlg && GlobalParam.gameSpeed <= 1 && PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 2 && PlayerPrefs.GetInt("unitLevel" + GlobalParam.playerDataIndex) >= 1){
					attackAddTimte -= upDatatime;
					//--------------
					// 攻撃チェック
					//--------------
					if(attackAddTimte <= 0){
						DoattackMotion();
						// Next wait is base plus a random value between 0.8 and 1.2 times base;
						// for a base of 2 s, that gives 3.6 to 4.4 s.
						attackAddTimte = attackTimte + UnityEngine.Random.Range(attackTimte - attackTimte * 0.2f,attackTimte + attackTimte * 0.2f);
					}
				}
			}
				yield return new WaitForSeconds(upDatatime);
			
		}
	}
	
	//--------------
	// 攻撃モーション
	//--------------
	void DoattackMotion(){
		float animationTime = 0;
		float attackEffStartTime = 0;
		GlobalParam.paryAttackFlg = false;
		GlobalParam.voidAttackFlg = false;
		AttackMotionFlg = true;
		// Below 50 picks the parry kind (Attack01), otherwise the dodge kind (Attack02). The
		// counter tutorials force the first kind, then the second, until each has run 3 times.
		int dici = UnityEngine.Random.Range(0,100);
		GameObject instanceAttackEff = null;
		if(PlayerPrefs.GetInt("counterTyutoreal1") < 3){
			dici = 0;
		}else if(PlayerPrefs.GetInt("counterTyutoreal2") < 3){
			dici = 100;
		}
		if(dici < 50){
			// Pads the start so the hit lands at least 1 s after this call. With an impact time of
			// 0.4, the animation starts after 0.6 s and the hit comes at 1.0 s. This keeps the
			// ShowAttackEff delay below non-negative.
			float delay = 1 - attackInpactTime1;
			if(delay > 0){
				Invoke("PlayAttackAnimation1",delay);
				animationTime = attackInpactTime1 + delay;
			}else{
				avatar.Play("Attack01");
				animationTime = attackInpactTime1;
			}

			GlobalParam.paryAttackFlg = true;
			attackEffStartTime = animationTime - 0.55f;
		}else{
			float delay = 1 - attackInpactTime2;
			if(delay > 0){
				Invoke("PlayAttackAnimation2",delay);
				animationTime = attackInpactTime2 + delay;
			}else{
				avatar.Play("Attack02");
				animationTime = attackInpactTime2;
			}
			GlobalParam.voidAttackFlg = true;
			attackEffStartTime = animationTime - 0.55f;
		}

		// 自動でキャンセル
		if(GlobalParam.autoCounterFlg || GlobalParam.AutoCounterNum > 0){
			if(!GlobalParam.openMenuButtonFlg){
				CancelInvoke("AutoCounter");
				Invoke("AutoCounter",attackEffStartTime + 0.45f);
			}
		}
		// Milliseconds since the start of the current hour, plus the effect start. At 12 min 3.5 s
		// with animationTime 1, this gives 723500 + 450 = 723950.
		GlobalParam.enemyAttackStarttime = DateTime.Now.Minute * 1000 * 60 + DateTime.Now.Second * 1000 + DateTime.Now.Millisecond + (int)(attackEffStartTime * 1000);
		// The effect shows 1 s before the impact, so it acts as the warning.
		Invoke("ShowAttackEff",animationTime - 1f);
		Invoke("DoAttackInpact",animationTime);

		if(PlayerPrefs.GetInt("counterTyutoreal2") < 3 && !GlobalParam.openMenuButtonFlg){
			// The tutorial pause comes 0.4 s before the hit.
			Invoke("CounterTyutoreal",animationTime - 0.4f);
		}

	}

	void PlayAttackAnimation1(){
		// The deadFlg check stops a delayed attack from playing after Die.
		if(!deadFlg){
			avatar.Play("Attack01");
		}
	}

	void PlayAttackAnimation2(){
		if(!deadFlg){
			avatar.Play("Attack02");
		}
	}

	void ShowAttackEff(){
		GameObject instanceAttackEff = null;
		Vector3 pos = new Vector3(centerPos.x,centerPos.y,centerPos.z);
		if(GlobalParam.bossFlg){
			pos = new Vector3(pos.x - 0.1f,pos.y,pos.z);
		}
		// attackEff[0] is used for the parry kind and [1] for the other; the instance is removed
		// after 1 s.
		if(GlobalParam.paryAttackFlg){
			instanceAttackEff = Instantiate(setting.attackEff[0],pos,_tramsForm.rotation) as GameObject;	
		}else{
			instanceAttackEff = Instantiate(setting.attackEff[1],pos,_tramsForm.rotation) as GameObject;	
		}
		Destroy(instanceAttackEff,1);
	}

	void AutoCounter(){
		setting.playerControoler.AutoCounter();
	}

	/// <summary>
	/// Stops time and blocks the menu button; because Invoke runs on scaled time, the pending
	/// impact also waits while paused. It shows the tutorial text the first time, and the hand
	/// pointer after that.
	/// </summary>
	void CounterTyutoreal(){

		if(PlayerPrefs.GetInt("counterTyutoreal1") < 3){
				GlobalParam.openMenuButtonFlg = true;
				Time.timeScale = 0;
				if(PlayerPrefs.GetInt("TrainingTyutorealFlg2") == 0){
					setting.tyutorealControoler.CallShowText(2);
				}else{
					GlobalParam.counterTyutorealFlg = true;
					setting.tyutorealControoler.tyutorealHand[4].SetActive(true);
				}
			
		}else if(PlayerPrefs.GetInt("counterTyutoreal2") < 3){
			Time.timeScale = 0;
			GlobalParam.openMenuButtonFlg = true;
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 0){
				setting.tyutorealControoler.CallShowText(3);
			}else{
				GlobalParam.counterTyutorealFlg = true;
				setting.tyutorealControoler.tyutorealHand[5].SetActive(true);
			}
			
		}
	}

	//-------------
	// ダメージ処理
	//-------------
	void DoAttackInpact(){	
		// Drops any other impact still queued. The player takes damage type 0 or 1 only if the
		// matching parry or dodge did not succeed.
		CancelInvoke("DoAttackInpact");
		
		if(GlobalParam.paryAttackFlg){
			if(!setting.playerControoler.parySuccseceFlg){				
				setting.playerControoler.GetDamage(0);
			}
		}else if(GlobalParam.voidAttackFlg){
			if(!setting.playerControoler.voidSuccseceFlg){
				setting.playerControoler.GetDamage(1);
			}
		}
		GlobalParam.paryAttackFlg = false;
		GlobalParam.voidAttackFlg = false;
		AttackMotionFlg = false;
	}

	//-------------
	// ダメージ受付
	//-------------
	public void SetDamage(double damage){
			// HP is clamped to 0 only for a boss. A normal bar shows a truncated percentage: HP
			// 37.9 of 100 shows 37.
			HP -= damage;
			if(GlobalParam.bossFlg){
				if(HP < 0){
					HP = 0;
				}
				setting.bossHPBar.value = (float)(HP/MaxHP);
				if(GlobalParam.langage == 0){
					setting.bossHPBarLabel.text = MonsterData.MonstarNameJp[enemyID] + "  " + GlobalParam.NumChangeString(HP);
				}else{
					setting.bossHPBarLabel.text = MonsterData.MonstarNameEN[enemyID] + "  " + GlobalParam.NumChangeString(HP);
				}
			}else{
				// The follow bar appears on the first hit and attaches to this object.
				if(!setting.energyBarFollowObject[dataIndex].gameObject.activeSelf){
					setting.energyBarFollowObject[dataIndex].gameObject.SetActive(true);
					setting.energyBarFollowObject[dataIndex].UpdateFollowObjectWorldSpace(gameObject);
				}
				setting.energyBar[dataIndex].valueCurrent = (int)(HP/MaxHP*100);
			}
			
			// Dead runs only once. Otherwise TakeDamage restarts from time 0, unless an attack
			// motion is in progress.
			if(HP <= 0 && !deadFlg){
				Dead();
			}else if(!AttackMotionFlg){
				avatar.PlayInFixedTime("TakeDamage",-1,0);
			}
	}

	//------------
	// 敵蹂躙
	//------------
	void Dead(){

		stanbyFlg = false;
		deadFlg = true;
		CancelInvoke("DoAttackInpact");
		// 途中の攻撃の予告、自動カウンター、チュートリアルも取り消す
		CancelInvoke("ShowAttackEff");
		CancelInvoke("AutoCounter");
		CancelInvoke("CounterTyutoreal");
		// The shared attack flags are cleared only if this enemy was mid-attack.
		if(AttackMotionFlg) ResetFlg();
		avatar.Play("Die");

		Invoke("DestroyObj",1.5f);

		setting.soundController.SoundPlay(34);

		// Chance out of 10000. gemBonus is PreStageNum - StartMissionID, capped at 500. A gap of
		// 100 with no ability bonus gives 400, or 4%. No gems drop once the drop counter passes 5.
		float gemBonus = PlayerPrefs.GetInt("PreStageNum") - GlobalParam.StartMissionID;
		if(gemBonus > 500) gemBonus = 500;
		if(UnityEngine.Random.Range(0,10000) < 500 - gemBonus + GlobalParam.abirtyBunas[21] && GlobalParam.gemDropRetyageCount <= 5){
			GameObject instanceGem = Instantiate(setting.dropGem,_tramsForm.position,setting.dropGem.transform.rotation) as GameObject;
			// Drop count odds: 1 at 60%, 2 at 20%, 3 at 10%, 4 at 7%, 5 at 3%. Gems per drop are
			// ClearDansion/25 + 1 plus the percent bonus, so ClearDansion 60 gives 3 each.
			int dici = UnityEngine.Random.Range(0,100);
			int gemNum = PlayerPrefs.GetInt("ClearDansion")/25 + 1;
			gemNum += (int)(gemNum * GlobalParam.abirtyBunas[20] / 100);
			int dropNum = 0;
			if(dici < 60){
				dropNum = 1;
			}else if(dici < 80){
				dropNum = 2;
			}else if(dici < 90){
				dropNum = 3;
			}else if(dici < 97){
				dropNum = 4;
			}else {
				dropNum = 5;
			}
			instanceGem.GetComponent<ParticleSystem>().maxParticles = dropNum;
			GlobalParam.haveGem += dropNum * gemNum;
			Destroy(instanceGem,2);
			GlobalParam.gemDropRetyageCount ++;
			gemCount = dropNum;
			StartCoroutine("GetGemSoundPlay");
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 0 && GlobalParam.haveGem >= 15 && !GlobalParam.bossFlg){
				setting.tyutorealControoler.CallShowText(4);
			}
		}

		// The gold object comes from the pool at centerPos. The amount put on GetGold is credited
		// when its DestroyCoin runs.
		GameObject instangeGold = setting.Pool.InstangeObj3(centerPos,setting.Pool.instanceObj3.transform.rotation);
		if(GlobalParam.bossFlg){
			// Boss kill: the game moves on to clear, and gold is three times the base.
			// AttackGoldBunas multiplies it by 1 + 10 × bonus, so 0.5 gives 6×.
			GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
			double get = GetState.GetDefaltGetSoul(MaxHP,1) * 3;
			instangeGold.GetComponent<ParticleSystem>().maxParticles = 5;
			if(GlobalParam.AttackGoldBunas > 0){
				get += get * GlobalParam.AttackGoldBunas * 10;
				instangeGold.GetComponent<ParticleSystem>().maxParticles *= 2;
			}
			get = setting.Floor(get);

			instangeGold.GetComponent<GetGold>().gertGold = get;

			PlayerPrefs.SetInt("GiftMissonProgress2",PlayerPrefs.GetInt("GiftMissonProgress2") + 1);
			// Removing the key makes InstanceEnemyData draw a new boss.
			PlayerPrefs.DeleteKey("BossEnemyID");

			// A treasure box drops for missions 21 to 74 when mission + 1 is a multiple of 10 (29,
			// 39…). From 75 on, it needs a multiple of 5 (79, 84…), and GiftMissonProgress8 must
			// be lower than the mission.
			if(GlobalParam.StartMissionID > 20){
				if(GlobalParam.StartMissionID < 75){
					if(PlayerPrefs.GetInt("GiftMissonProgress8") < GlobalParam.StartMissionID && (GlobalParam.StartMissionID + 1) % 10 == 0){
						GameObject torejyarBox = Instantiate(setting.torejyarBox,_tramsForm.position,setting.torejyarBox.transform.rotation) as GameObject;
					}
				}else{
					if(PlayerPrefs.GetInt("GiftMissonProgress8") < GlobalParam.StartMissionID && (GlobalParam.StartMissionID + 1) % 5 == 0){
						GameObject torejyarBox = Instantiate(setting.torejyarBox,_tramsForm.position,setting.torejyarBox.transform.rotation) as GameObject;
					}
				}
			}
			setting.soundController.SoundPlay(27);
		}else{
			//ショーボスアピアするかチェック
			if(PlayerPrefs.GetInt("PreClearMissonID") != GlobalParam.StartMissionID){
				// Progress toward the boss per kill, with integer division. Rank 150 with 3
				// enemies gives 10×150/100/3 = 5. Missions below 5 use a flat 20.
				int point = (int)(10 * MonsterData.MonstarDBData[enemyID,4] / 100 / GlobalParam.maxEnemyNum);
				
				if(GlobalParam.StartMissionID < 5){
					GlobalParam.clearpoint -= 20;
				}else{
						GlobalParam.clearpoint -= (int)(point * (1 + GlobalParam.abirtyBunas[25] / 100));
				}
				if(GlobalParam.clearpoint < 0) GlobalParam.clearpoint = 0;
				setting.battleView.ShowBossApperBar();
			}
			
			// Passes a random value from 0 to 0.55 to AddEnemy.
			float randY = UnityEngine.Random.Range(0,0.55f);
			setting.battleControoler.AddEnemy(randY);
			double get = GetState.GetDefaltGetSoul(MaxHP,0);
			// More enemies on screen means less gold each: ×0.65 with 2, ×0.5 with 3. The result
			// is then scaled by the rank percentage and floored, with a minimum of 1.
			if(GlobalParam.maxEnemyNum == 2){
				get = Math.Floor(get * 0.65f);
			}else if(GlobalParam.maxEnemyNum == 3){
				get = Math.Floor(get * 0.5f);
			}
			get = setting.Floor(get * MonsterData.MonstarDBData[enemyID,4] / 100);

			if(get < 1){
				get = 1;
			}
			// Rank sets the coin particles: up to 100 gives 1, up to 150 gives 2, otherwise 3
			// particles with 4 sounds.
			if(MonsterData.MonstarDBData[enemyID,4] <= 100){
				instangeGold.GetComponent<ParticleSystem>().maxParticles = 1;
				goldCount = 1;
			}else if(MonsterData.MonstarDBData[enemyID,4] <= 150){
				instangeGold.GetComponent<ParticleSystem>().maxParticles = 2;
				goldCount = 2;
			}else{
				instangeGold.GetComponent<ParticleSystem>().maxParticles = 3;
				goldCount = 4;
			}
			if(GlobalParam.AttackGoldBunas > 0){
				get += get * GlobalParam.AttackGoldBunas * 10;
				instangeGold.GetComponent<ParticleSystem>().maxParticles *= 2;
			}
			// Rows 34 to 37 use fixed multipliers and particle counts. Every other enemy has an
			// abirtyBunas[10]/10000 chance of ×10.
			switch(enemyID){
				case 34:
					get *= 8;
					instangeGold.GetComponent<ParticleSystem>().maxParticles = 10;
					goldCount = 5;
					break;
				case 35:
					get *= 10;
					instangeGold.GetComponent<ParticleSystem>().maxParticles = 12;
					goldCount = 6;
					break;
				case 36:
					get *= 14;
					instangeGold.GetComponent<ParticleSystem>().maxParticles = 14;
					goldCount = 7;
					break;
				case 37:
					get *= 20;
					instangeGold.GetComponent<ParticleSystem>().maxParticles = 16;
					goldCount = 8;
					break;
				default:
					if(GlobalParam.abirtyBunas[10] > UnityEngine.Random.Range(0,10000)){
						get *= 10;
						instangeGold.GetComponent<ParticleSystem>().maxParticles = 10;
					}
					break;
			}
			instangeGold.GetComponent<GetGold>().gertGold = get;
			StartCoroutine("GetGoldSoundPlay");
			// The count is stored as a string so it can hold a double.
			double retyageCount = Double.Parse(PlayerPrefs.GetString("GiftMissonProgress1"));
			PlayerPrefs.SetString("GiftMissonProgress1",(retyageCount + 1).ToString());

			// 1% chance; clearing the flag allows only one such box until the flag is set again.
			if(GlobalParam.torejyarDropFlg && UnityEngine.Random.Range(0,10000) < 100){
				Instantiate(setting.torejyarBox,_tramsForm.position,setting.torejyarBox.transform.rotation);
				GlobalParam.torejyarDropFlg = false;
				setting.soundController.SoundPlay(29);
			}

			// Counts the first two kills. AttackCheck waits for this value to reach 2 before any
			// enemy attacks.
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") < 2){
				PlayerPrefs.SetInt("TrainingTyutorealFlg1",PlayerPrefs.GetInt("TrainingTyutorealFlg1") + 1);
				if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 2){
					setting.tyutorealControoler.CallShowText(1);
				}
			}

			// Each normal kill uses up one bonus stage; its effect is removed at zero.
			if(PlayerPrefs.GetInt("PrestageBunasNum") > 0){
				PlayerPrefs.SetInt("PrestageBunasNum",PlayerPrefs.GetInt("PrestageBunasNum") - 1); 
				if(PlayerPrefs.GetInt("PrestageBunasNum") == 0){
					Destroy(setting.prestagePowerEffInstanceObj);
				}
			}
		}
		// The shared attacker count is reset to 0, and living slots without attackerFlg are
		// checked again.
		if(attackerFlg){
			GlobalParam.enemyAttackNum = 0;
			EnemyDataBuilder.ChoiceAttackEnemy();
		}

		if(GlobalParam.abirtyBunas[32] > 0){
			// The bonus is truncated to an int and then divided by 100, so 250 adds 2.5 MP, capped
			// at MaxMP.
			GlobalParam.nowMP += ((int)GlobalParam.abirtyBunas[32]/100f);
			if(GlobalParam.nowMP > GlobalParam.MaxMP){
				GlobalParam.nowMP = GlobalParam.MaxMP;
			}
			setting.magicControoler.ShowMPBar();
		}
	}

	/// <summary>
	/// Plays the pickup sound goldCount times, 0.1 s apart, then stops itself.
	/// </summary>
	IEnumerator GetGoldSoundPlay(){
		int count = 0;
		while(true){
			if(count < goldCount){
				setting.soundController.SoundPlay(27);
				count ++;
			}else{
				StopCoroutine("GetGoldSoundPlay");
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator GetGemSoundPlay(){
		int count = 0;
		while(true){
			if(count < gemCount){
				setting.soundController.SoundPlay(28);
				count ++;
			}else{
				StopCoroutine("GetGemSoundPlay");
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	void ResetFlg(){
		GlobalParam.paryAttackFlg = false;
		GlobalParam.voidAttackFlg = false;
	}
	//-------------
	// オブジェクト削除
	//-------------
	public void DestroyObj(){
		// Frees this enemy's slot. In a normal battle, once clearpoint has reached 0, it moves to
		// boss standby and records the mission so this happens once per mission. Then it shrinks
		// the enemy, destroys it after 1 s and hides its bar.
		for(int i=0;i < setting.enemyControoler.GetLength(0);i++){
			if(setting.enemyControoler[i] == this){
				setting.enemyControoler[i] = null;
				break;
			}
		}
		if(PlayerPrefs.GetInt("PreClearMissonID") != GlobalParam.StartMissionID && GlobalParam.clearpoint <= 0 && GlobalParam.nowStep == GlobalParam.STEP.NORMALBATTLE){
			GlobalParam.nextStep = GlobalParam.STEP.BOSSBATTLESANBUY;
			PlayerPrefs.SetInt("PreClearMissonID",GlobalParam.StartMissionID);
		}
		CancelInvoke("DoAttackInpact");
		GetComponent<TweenScale>().PlayReverse();
		Destroy(gameObject,1);
		setting.energyBarFollowObject[dataIndex].gameObject.SetActive(false);
	}
}
