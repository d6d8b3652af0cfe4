/*
 * Runs the player character in battle. Taps and swipes start an attack, a block, a dodge or a
 * spell, and timed Invoke calls then show the slash effect, apply damage and return the character
 * to idle. DoAttack, OnSwipe, AutoCounter and DoMagic each play an animation and schedule later
 * steps such as ShowSlashEff, AttackDo, EndCounter and InstanceMagicObj. AllChancelInvog and
 * StanbayMode cancel those pending steps so that a new action does not overlap an old one. Flag
 * fields and GlobalParam statics (timers, counter chain, MP) carry state between these steps.
 * Start must run first, because it fetches the Animator, the CharacterControoler and the tagged
 * SettingManerger that every other method uses.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayerControoler : MonoBehaviour {

	/// <summary>
	/// Start overwrites this with the Animator on the same object, so an inspector value does not
	/// last.
	/// </summary>
	public Animator avatar;
	protected CharacterControoler characterControoler;
	/// <summary>
	/// Start copies this and posIndex into the CharacterControoler on the same object.
	/// </summary>
	public int dataIndex;
	public int posIndex;
	public Transform _transform;
	/// <summary>
	/// Base attack from GetState.GetUnitParam; every damage formula in AttackDo and
	/// InstanceMagicObj begins from it.
	/// </summary>
	public double ATK;
	/// <summary>
	/// Next combo step, 0 to 2; it wraps after the third hit, and StanbayMode and the counter paths
	/// set it back to 0.
	/// </summary>
	int attackCount=0;

	/// <summary>
	/// DoAttack takes a tap only while this is true; each attack clears it, and attackEnableFlgOn
	/// sets it again once the step's standby time has passed.
	/// </summary>
	bool attackEnableFlg;

	/// <summary>
	/// Slash effect position per effect row for playerSex 0, as x, y, z columns; ShowSlashEff picks
	/// the row from slashEffCount 0 to 6, so the row order must match the animator states it
	/// checks.
	/// </summary>
	float[,] slashEffPos0 = new float[,]{{0.34f,0.99f,-0.52f},//斬る0
		{0.29f,	1.02f,	-0.07f},//斬る1
		{0.199f,0.752f,1.13f},//斬る2
		{0.67f,0.66f,0.18f},//パリィ
		{0.95f,0.74f,0.24f},//ブロック
		{0.68f,1.2f,0.51f},//ラン
		{0.199f,0.752f,1.13f}};//ジャンプ


	/// <summary>
	/// Euler angles in degrees, paired row by row with slashEffPos0.
	/// </summary>
	public float[,] slashEffRotate0 = new float[,]{{0,0,-130},//斬る0
		{-31.5f,	45.51f,	127.2f},//斬る1
		{-49.2f,5.37f,172.8f},//斬る2
		{-13.9f,-26.6f,-115.6f},//パリィ
		{-9.4f,-29.9f,-110.5f},//ブロック
		{-25.6f,42f,123.6f},//ラン
		{-49.2f,5.37f,172.8f}};//ジャンプ

	/// <summary>
	/// Positions used instead of slashEffPos0 when playerSex is not 0.
	/// </summary>
	float[,] slashEffPos1 = new float[,]{{0.758f,0.546f,-0.84f},//斬る0
		{0.303f,	1.03f,	-0.06f},//斬る1
		{0.19f,1.05f,1.24f},//斬る2
		{0.51f,0.53f,-0.32f},//パリィ
		{0.76f,0.7f,-0.01f},//ブロック
		{0.943f,0.252f,0.073f},//ラン
		{0.19f,1.05f,1.24f}};//ジャンプ


	/// <summary>
	/// Euler angles paired row by row with slashEffPos1.
	/// </summary>
	public float[,] slashEffRotate1 = new float[,]{{0,0,-130},//斬る0
		{-31.8f,	45.32f,	123.7f},//斬る1
		{-69f,-8.33f,-169},//斬る2
		{-10.5f,-25.3f,-114.3f},//パリィ
		{-10.4f,-14.8f,-114.7f},//ブロック
		{-14.7f,-12,-111.2f},//ラン
		{-69f,-8.33f,-169}};//ジャンプ


	/// <summary>
	/// Row chosen by ShowSlashEff; rows above 2 spawn the counter effect prefab instead of a pooled
	/// slash.
	/// </summary>
	public int slashEffCount;

	GameObject buffObj;
	GameObject goldUPObj;

	/// <summary>
	/// True while AutoCounterRetyage runs, so that AutoCounter does not restart it.
	/// </summary>
	bool StartAutoCounterCrutinFlg;

	/// <summary>
	/// Captured once in Start, 1.2 above and 0.1 along z from the spawn point; e.g. spawn (0,0,0)
	/// gives (0,1.2,0.1). EndCounter places the guard effect here.
	/// </summary>
	public Vector3 centerPos;

	SettingManerger setting;

	/// <summary>
	/// Passed to every damage call; nothing shown here changes it from 0.
	/// </summary>
	int effectID=0;


	/// <summary>
	/// Tap counters for the two special attacks; each rises only while its ability is owned, and
	/// CheckCounterBunus can add to both.
	/// </summary>
	int finishAttackCount=0;
	int jumpAttackCount=0;

	/// <summary>
	/// A finisher fires once finishAttackCount reaches 15, and a jump attack once jumpAttackCount
	/// reaches 40.
	/// </summary>
	int finishAttackMaxCount=15;
	int jumpAttackMaxCount=40;

	void Start () {


		avatar=GetComponent<Animator>();
		attackEnableFlg=true;
		avatar.SetBool("AttackEnd",true);
		characterControoler=GetComponent<CharacterControoler>();
		_transform=GetComponent<Transform>();
		
		characterControoler.dataIndex=dataIndex;
		characterControoler.posDataIndex=posIndex;


		// FindWithTag returns null when no object carries the tag, and the GetComponent call then
		// throws.
		setting=GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
		// centerPos is fixed here; later movement does not update it.
		centerPos=new Vector3(_transform.position.x,_transform.position.y+1.2f,_transform.position.z+0.1f);
		GetPlayerState();

		// A missing AutoFlg key reads as 0, so auto attack starts off; the label is Japanese when
		// langage is 0 and English otherwise.
		if( PlayerPrefs.GetInt("AutoFlg") == 0 ){
			GlobalParam.autoAttack=false;
			setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().color=setting.ButtonDisEnableColor;
			if( GlobalParam.langage == 0 ){
				setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text="オートアタック\nOFF";
			}else{
				setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text="Auto Attack\nOFF";
			}
		}else{
			
			setting.gameControoler.StartAutoAttackCrutin();

			setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().color=setting.ButtonEnableColor;
			GlobalParam.autoAttack=true;
			if( GlobalParam.langage == 0 ){
				setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text="オートアタック\nON";
			}else{
				setting.gameControoler.autoButton.GetComponentInChildren<UILabel>().text="Auto Attack\nON";
			}
		}
		
		// Timers still running in GlobalParam are resumed: the effect object is spawned again and
		// the countdown coroutine restarts from the stored time.
		if( GlobalParam.buffTime > 0 ){
			buffObj=Instantiate(setting.MagicObj[2],  gameObject.transform.position, setting.MagicObj[2].transform.rotation) as GameObject;
			StartCoroutine( "BuffTimeCount");
		}
		if( GlobalParam.goldUpTime > 0){
			goldUPObj=Instantiate(setting.MagicObj[3],  gameObject.transform.position, setting.MagicObj[3].transform.rotation) as GameObject;
			StartCoroutine( "GoldTimeCount");
		}
		if( GlobalParam.PetBustBunasTime > 0){
			setting.petControoler.StartPetBurst();
			StartCoroutine( "DragonGuffTimeCount");
		}
		// A recharge still in progress resumes from its stored count; otherwise the auto counter
		// stock is refilled from abirtyBunas[35].
		if( GlobalParam.AutoCounterRetyageTime >0 ){
			StartAutoCounterCrutinFlg=true;
			StopCoroutine("AutoCounterRetyage");
			StartCoroutine("AutoCounterRetyage");
		}else{
			GlobalParam.AutoCounterNum=(int)GlobalParam.abirtyBunas[35];

		}
		if( PlayerPrefs.GetInt("PrestageBunasNum") >0 ){
			setting.prestagePowerEffInstanceObj=Instantiate(setting.prestagePowerEff,  gameObject.transform.position, setting.prestagePowerEff.transform.rotation) as GameObject;
		}

	}
	/// <summary>
	/// Reads the saved level for the current playerDataIndex; the magic button is shown only when
	/// MaxMP is above 1.
	/// </summary>
	public void GetPlayerState(){

		ATK=GetState.GetUnitParam(true,PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex));
		if( GlobalParam.MaxMP>1 ){
			setting.magicButton.SetActive(true);
		}else{
			setting.magicButton.SetActive(false);
		}


	}
	/// <summary>
	/// Same lookup as GetPlayerState but passes false to GetUnitParam and leaves the magic button
	/// alone.
	/// </summary>
	public void GetPlayerLevelUpStats(){
		ATK=GetState.GetUnitParam(false,PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex));
	}
	/// <summary>
	/// Releasing any of the three mouse buttons counts as a tap.
	/// </summary>
	void LateUpdate () {
		if (Input.GetMouseButtonUp (0)||Input.GetMouseButtonUp (1)||Input.GetMouseButtonUp (2)) {
			DoAttack();
		}
	}
	public void DoAttack(){

		// Taps are ignored while knocked down, during a block, dodge or spell (counterFlg), and
		// while a menu is open.
		if( !DamageFlg  && !counterFlg && !GlobalParam.openMenuButtonFlg ){
			// An inactive Animator also lets the tap through, bypassing the cooldown flag.
			if( attackEnableFlg || !avatar.isActiveAndEnabled ){
				GlobalParam.tapCount++;
				attackEnableFlg=false;
				float stanbayTime=0.6f;
				float slashTime=0.2f;
				if( PlayerPrefs.GetInt("Abirty0") != 0 ){
					finishAttackCount++;	
				}
				if( PlayerPrefs.GetInt("Abirty6") != 0 ){
					jumpAttackCount++;	
				}
				// The finisher is checked before the jump attack when both counters are full;
				// neither counter is reset here, because AttackDo resets them when it deals the
				// damage.
				if( finishAttackCount >= finishAttackMaxCount ){
					avatar.Play("RunAttack_Front");
					if( GlobalParam.playerSex==0 ){
						stanbayTime=0.8f;
						slashTime=0.4f;
					}else{
						stanbayTime=0.8f;
						slashTime=0.3f;
					}
				}else if( jumpAttackCount >=jumpAttackMaxCount ){
					avatar.Play("JumpAttack");
					if( GlobalParam.playerSex==0 ){
						stanbayTime=0.7f;
						slashTime=0.3f;
					}else{
						stanbayTime=0.7f;
						slashTime=0.2f;
					}
				}else{

					// The combo plays Attack01, Attack00, Attack02 and then starts over; three
					// taps spaced 0.29 s apart give steps 0, 1, 2, and a fourth gives 0 again.
					switch(attackCount){
					case 0:
						avatar.PlayInFixedTime("Attack01",-1,0.0F);
						avatar.Play("Attack01");
						stanbayTime=0.29f;
						slashTime=0.05f;
						characterControoler.setting.soundController.SoundPlay(12);
						break;
					case 1:
						avatar.Play("Attack00");
						stanbayTime=0.29f;
						slashTime=0.05f;
						characterControoler.setting.soundController.SoundPlay(12);
						break;
					case 2:
						avatar.Play("Attack02");
						stanbayTime=0.31f;
						slashTime=0.08f;
						characterControoler.setting.soundController.SoundPlay(12);
						break;
					}
					attackCount++;
					if(attackCount>=3){
						attackCount=0;
					}
				}
				// The next tap unlocks after stanbayTime, and the effect shows at slashTime.
				// StanbayMode is rescheduled 0.4 s past the unlock; e.g. a basic hit unlocks at
				// 0.29 s and the combo resets at 0.69 s unless another tap comes first.
				Invoke( "attackEnableFlgOn", stanbayTime);
				Invoke( "ShowSlashEff", slashTime);
				// The earlier pending reset is cancelled first, so it cannot fire in the middle of
				// a running combo.
				CancelInvoke("StanbayMode");
				Invoke( "StanbayMode",stanbayTime+0.4f);

				
			}
		}
	}
	/// <summary>
	/// Runs from a tap or from EndCounter; it turns the animation now playing into an effect and
	/// then schedules the damage.
	/// </summary>
	void ShowSlashEff(){
		CancelInvoke ("ShowSlashEff");
		CancelInvoke ("ResetTmpClipName");
		// The row comes from the Animator's current state on layer 0; if none of the listed states
		// is current, slashEffCount keeps its previous value.
		AnimatorStateInfo info = avatar.GetCurrentAnimatorStateInfo(0);
		float AttackWaitTime=0.2f;
		if(info.IsName("Attack01")){
			slashEffCount=0;
		}else if(info.IsName("Attack00")){
			slashEffCount=1;
		}else if(info.IsName("Attack02")){
			slashEffCount=2;
		}else if(info.IsName("RunAttack_Front")){
			slashEffCount=3;
			characterControoler.setting.soundController.SoundPlay((int)SoundEffectKind.SPECIALATTACK2);

		}else if(info.IsName("BlockAttack")){
			AttackWaitTime=0.1f;
			slashEffCount=4;
			characterControoler.setting.soundController.SoundPlay((int)SoundEffectKind.SPECIALATTACK2);
		}else if(info.IsName("RunAttack")){
			slashEffCount=5;
			characterControoler.setting.soundController.SoundPlay((int)SoundEffectKind.SPECIALATTACK2);
		}else if(info.IsName("JumpAttack")){
			slashEffCount=6;

		}
		// AttackDo is always scheduled, even when no effect spawns: 0.2 s later, or 0.1 s for
		// BlockAttack.
		Invoke("AttackDo",AttackWaitTime);
		if(tmpslashEffCount!=slashEffCount || slashEffCount==0){
			tmpslashEffCount=slashEffCount;
			Vector3 pos;
			Quaternion rot;
			if(GlobalParam.playerSex==0){
				pos=new Vector3(slashEffPos0[slashEffCount,0],slashEffPos0[slashEffCount,1],slashEffPos0[slashEffCount,2]);
				rot=Quaternion.Euler (new Vector3(slashEffRotate0[slashEffCount,0],slashEffRotate0[slashEffCount,1],slashEffRotate0[slashEffCount,2]));
			}else{
				pos=new Vector3(slashEffPos1[slashEffCount,0],slashEffPos1[slashEffCount,1],slashEffPos1[slashEffCount,2]);
				rot=Quaternion.Euler (new Vector3(slashEffRotate1[slashEffCount,0],slashEffRotate1[slashEffCount,1],slashEffRotate1[slashEffCount,2]));
			}
			// Counter and special rows spawn counterEff for 0.5 s, and combo rows come from the
			// pool; in both cases pos is used as a world position.
			if( slashEffCount > 2 ){
				GameObject obj=Instantiate(characterControoler.setting.counterEff, pos,rot) as GameObject;
				Destroy(obj,0.5f);

			}else{
				characterControoler.setting.Pool.InstangeObj5(pos,rot);
			}
			Invoke("ResetTmpClipName",1.5f);
		}
	}
	/// <summary>
	/// -1 means no row is held back, so the next effect always shows.
	/// </summary>
	int tmpslashEffCount=-1;
	void ResetTmpClipName(){
		tmpslashEffCount=-1;
	}
	/// <summary>
	/// Ends the lockout of an action and also clears the counter and magic flags, so that swipes
	/// and spells are accepted again.
	/// </summary>
	void attackEnableFlgOn(){
		CancelInvoke ("attackEnableFlgOn");
		attackEnableFlg=true;
		counterAttackFlg=false;
		counterFlg=false;
		DoMagicFlg=false;
	}
	/// <summary>
	/// Full return to idle: pending steps are cancelled and every counter result is dropped.
	/// </summary>
	void StanbayMode(){
		AllChancelInvog();
		attackCount=0;
		slashEffCount=0;
		attackEnableFlg=true;
		counterFlg=false;
		parySuccseceFlg=false;
		voidSuccseceFlg=false;
		counterAttackFlg=false;
	}
	/// <summary>
	/// Cancels the five scheduled action steps only; EndCounter, TimeScalReset, DamageFlgDown,
	/// HideMagicCercle and ResetTmpClipName stay pending.
	/// </summary>
	void AllChancelInvog(){
		CancelInvoke ("StanbayMode");
		CancelInvoke ("attackEnableFlgOn");
		CancelInvoke ("ShowSlashEff");
		CancelInvoke ("AttackDo");
		CancelInvoke ("InstanceMagicObj");		
	}
	/// <summary>
	/// Deals the damage for the action that is finishing; the branch order decides which bonuses
	/// apply: parry counter, dodge counter, finisher, jump attack, plain hit.
	/// </summary>
	void AttackDo(){

		CancelInvoke ("AttackDo");
		double Dmg = ATK;
		if( GlobalParam.buffTime >0 ){
			// The buff scales by a percentage from skill data; e.g. a base of 120 and 10 per level
			// at level 2 gives (120+20)/100 = 1.4 times the damage.
			Dmg*=(SkillData.SkillDatas[SkillData.MagicDatas[2,0] ,3]+ SkillData.SkillDatas[SkillData.MagicDatas[2,0] ,4]*PlayerPrefs.GetInt("Abirty"+SkillData.MagicDatas[2,0]) )/100;
		}
		// The result flags are consumed here, so one successful counter yields one counter hit.
		if( parySuccseceFlg ){
			int hitCount=3;
			parySuccseceFlg=false;
			counterFlg=false;
			double AttackBunas=0;
			// This bonus applies only when abirtyBunas[41] is positive, as a product of two
			// percentages; e.g. 20 and 50 give 0.2*0.5 = 0.1.
			if( GlobalParam.abirtyBunas[41] > 0 ){
				AttackBunas=GlobalParam.abirtyBunas[2]/100 * (GlobalParam.abirtyBunas[41]/100);
			}
			// A parry counter is the base hit times 10, split over hitCount hits and raised 10%; e.g.
			// Dmg 30 with no bonuses gives 30*10/3*1.1 = 110 per hit.
			double Damage=Dmg*10 * (1+AttackBunas+GlobalParam.abirtyBunas[14]/100) / hitCount *(1+0.1f);
			// A perfect counter adds abirtyBunas[34] percent on top of the per-hit damage.
			if( parfectCounterAttackFlg ){
				Damage+=(Damage * GlobalParam.abirtyBunas[34] /100);
				parfectCounterAttackFlg=false;
			}
			// The added MulchHit deals hitCount hits 0.125 s apart, with target -1.
			MulchHit obj=gameObject.AddComponent<MulchHit>();
			obj.StartMulChiHit(characterControoler,0.125f,hitCount,-1,Damage ,effectID,true);

		}else if(voidSuccseceFlg){
			voidSuccseceFlg=false;
			counterFlg=false;
			int hitCount=3;
			double AttackBunas=0;
			if( GlobalParam.abirtyBunas[41] > 0 ){
				AttackBunas=GlobalParam.abirtyBunas[2]/100  * (GlobalParam.abirtyBunas[41]/100);
			}
			// A dodge counter is the parry formula without the extra 10%; e.g. Dmg 30 gives
			// 30*10/3 = 100 per hit.
			double Damage=Dmg*10 * (1+AttackBunas+GlobalParam.abirtyBunas[14]/100) / hitCount ;
			if( parfectCounterAttackFlg ){
				Damage+=(Damage * GlobalParam.abirtyBunas[34] /100);
				parfectCounterAttackFlg=false;
			}
			MulchHit obj=gameObject.AddComponent<MulchHit>();
			obj.StartMulChiHit(characterControoler,0.125f,hitCount,-1,Damage,effectID,true);

		}else if( finishAttackCount>=finishAttackMaxCount ){


			int hitCount=3;
			double AttackBunas=0;
			if( GlobalParam.abirtyBunas[41] > 0 ){
				AttackBunas=GlobalParam.abirtyBunas[2]/100  * (GlobalParam.abirtyBunas[41]/100);
			}
			// Skill 0 percentage plus its per-level step for each level above 1, with AttackBunas
			// as percentage points, raised by abirtyBunas[15] and split over 3 hits; e.g. Dmg 100,
			// base 300, step 20, level 3 gives 100*340/100/3 ≈ 113.3 per hit.
			double Damage=Dmg * (SkillData.SkillDatas[0,3]+ AttackBunas*100+ SkillData.SkillDatas[0,4]*(PlayerPrefs.GetInt("Abirty0")-1) )/100 * (1+GlobalParam.abirtyBunas[15]/100)/hitCount;
			MulchHit obj=gameObject.AddComponent<MulchHit>();
			obj.StartMulChiHit(characterControoler,0.125f,hitCount,-1,Damage,effectID,true);
			finishAttackCount=0;

		}else if( jumpAttackCount >=jumpAttackMaxCount ){
			// The counter is reset before the damage, so later taps start filling it again at
			// once.
			jumpAttackCount=0;
			int hitCount=6;
			double AttackBunas=0;
			if( GlobalParam.abirtyBunas[41] > 0 ){
				AttackBunas=GlobalParam.abirtyBunas[2]/100  * (GlobalParam.abirtyBunas[41]/100);
			}
			double Damage=Dmg * (SkillData.SkillDatas[6,3]+ AttackBunas*100+ SkillData.SkillDatas[6,4]*(PlayerPrefs.GetInt("Abirty6")-1) )/100 * (1+ GlobalParam.abirtyBunas[15]/100) / hitCount;
			// The jump effect spawns at this fixed world point and carries its own MulchHit, which
			// deals 6 hits 0.1 s apart; the object is destroyed after 1 s.
			Vector3 pos=new Vector3(0.1f,-0.29f,-0.32f);
			GameObject obj=Instantiate(characterControoler.setting.jumpAttackEff, pos , characterControoler.setting.jumpAttackEff.transform.rotation) as GameObject;
			obj.GetComponent<MulchHit>().StartMulChiHit(characterControoler,0.1f,hitCount,-1,Damage,effectID,false);
			obj.GetComponent<MulchHit>().ObjDellFlg=false;
			Destroy(obj,1f);
			setting.soundController.SoundPlay(9);
		}else{
			double AttackBunas=0;
			if( GlobalParam.abirtyBunas[41] > 0 ){
				AttackBunas=GlobalParam.abirtyBunas[2]/100 * (GlobalParam.abirtyBunas[41]/100);
			}
			// A plain hit is one strike raised by abirtyBunas[38] percent; e.g. Dmg 50 with 10
			// gives 55.
			double Damage= Dmg * (1+AttackBunas+GlobalParam.abirtyBunas[38]/100 );


			characterControoler.DoAttack(-1,Damage,effectID,1,false);
		}


	}
	/// <summary>
	/// Gesture handlers are attached only while the component is enabled.
	/// </summary>
	void OnEnable()
	{
		
		IT_Gesture.onTouchPosE += OnOn;
		IT_Gesture.onMouse1E+=OnOn;
		IT_Gesture.onSwipeEndE += OnSwipe;
	}
	/// <summary>
	/// Detaching the handlers here stops a disabled or destroyed player from still receiving
	/// gestures.
	/// </summary>
	void OnDisable()
	{

		IT_Gesture.onTouchPosE -= OnOn;
		IT_Gesture.onMouse1E-=OnOn;
		IT_Gesture.onSwipeEndE -= OnSwipe;
	}	
	/// <summary>
	/// True from a swipe, an auto counter or a spell until attackEnableFlgOn, EndCounter or
	/// StanbayMode clears it; while set it blocks taps and new swipes.
	/// </summary>
	bool counterFlg;
	/// <summary>
	/// Set when a block or dodge lands inside the enemy attack window; EndCounter and AttackDo
	/// consume these two flags.
	/// </summary>
	public bool parySuccseceFlg;
	public bool voidSuccseceFlg;
	/// <summary>
	/// Set when the timing passed 250 ms, so EndCounter plays a counter attack instead of returning
	/// to idle.
	/// </summary>
	bool counterAttackFlg;
	/// <summary>
	/// Set when the timing passed 350 ms with ability 34 owned; it adds bonus damage in AttackDo.
	/// </summary>
	bool parfectCounterAttackFlg;
	void OnSwipe( SwipeInfo sw ){
		// && binds before ||, so the tutorial flag alone lets a swipe through, even while knocked
		// down or with a menu open.
		if( !DamageFlg && !GlobalParam.openMenuButtonFlg || GlobalParam.counterTyutorealFlg){
			if( !counterFlg || GlobalParam.counterTyutorealFlg ){
			// Start minus end in screen units; the larger squared axis decides block or dodge, and
			// the swipe must exceed 100 units (10000 = 100²).
			float x=sw.startPoint.x-sw.endPoint.x;
			float y=sw.startPoint.y-sw.endPoint.y;
				// E.g. 150 units across and 40 up gives 22500 > 1600 and > 10000, so it counts as
				// a block.
				if( x*x > y*y ){
					if( x*x>10000 ){
						avatar.Play("Block");
						counterFlg=true;
						if( GlobalParam.paryAttackFlg){
							// Milliseconds since the enemy attack began, built from the clock's
							// minute, second and millisecond; e.g. a start of 61000 and a clock at
							// 1:01.400 give 400.
							int clearTime=DateTime.Now.Minute*1000*60+DateTime.Now.Second*1000+DateTime.Now.Millisecond-GlobalParam.enemyAttackStarttime;
							if( clearTime >0 ){
								parySuccseceFlg=true;
								// Up to 250 ms counts as a plain guard (text 0), over 250 ms as a
								// counter, and over 350 ms with ability 34 as a perfect counter.
								if( clearTime > 250 ){
									counterAttackFlg=true;
									if( GlobalParam.abirtyBunas[34]>0 && clearTime >350 ){
										parfectCounterAttackFlg=true;
										setting.battleView.ShowCounterText(2);
										characterControoler.setting.soundController.SoundPlay(33);
									}else{
										setting.battleView.ShowCounterText(1);
										characterControoler.setting.soundController.SoundPlay(25);
									}
									PlayerPrefs.SetInt("GiftMissonProgress11",PlayerPrefs.GetInt("GiftMissonProgress11")+1);
									// Counter tutorial 1 completes after three successful
									// counters; each one restores time scale 1 and hides hand 4.
									if(PlayerPrefs.GetInt("counterTyutoreal1")<3){
										PlayerPrefs.SetInt("counterTyutoreal1",PlayerPrefs.GetInt("counterTyutoreal1") +1);
										Time.timeScale=1;
										setting.tyutorealControoler.tyutorealHand[4].SetActive(false);
										GlobalParam.openMenuButtonFlg=false;
										GlobalParam.counterTyutorealFlg=false;
									}
								}else{
									setting.battleView.ShowCounterText(0);
								}
								
							}
						}else{
							// Outside a parry window, a block still closes the tutorial 1 pause
							// when time is frozen.
							if(PlayerPrefs.GetInt("counterTyutoreal1")<3 && Time.timeScale ==0){
								Time.timeScale=1;
								setting.tyutorealControoler.tyutorealHand[4].SetActive(false);
								GlobalParam.openMenuButtonFlg=false;
								GlobalParam.counterTyutorealFlg=false;
							}
						}


					}
					
				}else if( y*y > 10000 ){
					avatar.Play("M_Avoid");
					counterFlg=true;
					characterControoler.setting.soundController.SoundPlay(15);
					if(GlobalParam.voidAttackFlg){

						int clearTime=DateTime.Now.Minute*1000*60+DateTime.Now.Second*1000+DateTime.Now.Millisecond-GlobalParam.enemyAttackStarttime;
						if( clearTime >0 ){
							voidSuccseceFlg=true;
							if( clearTime > 250 ){
								counterAttackFlg=true;
								// The slow motion is undone by Invoke, which runs on scaled time,
								// so 0.025 s at a 0.1 scale is about 0.25 s of real time.
								Time.timeScale=0.1f;
								Invoke("TimeScalReset",0.025f);
								if( GlobalParam.abirtyBunas[34]>0 && clearTime >350 ){
									parfectCounterAttackFlg=true;
									setting.battleView.ShowCounterText(2);
									characterControoler.setting.soundController.SoundPlay(33);

								}else{
									setting.battleView.ShowCounterText(1);
								
									characterControoler.setting.soundController.SoundPlay(25);
								}
								PlayerPrefs.SetInt("GiftMissonProgress11",PlayerPrefs.GetInt("GiftMissonProgress11")+1);
								if(PlayerPrefs.GetInt("counterTyutoreal2")<3){
									PlayerPrefs.SetInt("counterTyutoreal2",PlayerPrefs.GetInt("counterTyutoreal2") +1);
									Time.timeScale=1;

									setting.tyutorealControoler.tyutorealHand[5].SetActive(false);
									GlobalParam.openMenuButtonFlg=false;
									GlobalParam.counterTyutorealFlg=false;
								}

							}else{
								setting.battleView.ShowCounterText(0);
							}
							
						}
					}else{
						// The dodge tutorial pause closes only after tutorial 1 is done.
						if(PlayerPrefs.GetInt("counterTyutoreal1")>=3 && Time.timeScale ==0 && PlayerPrefs.GetInt("counterTyutoreal2")<3){
							Time.timeScale=1;
							setting.tyutorealControoler.tyutorealHand[5].SetActive(false);
							GlobalParam.openMenuButtonFlg=false;
							GlobalParam.counterTyutorealFlg=false;
						}
					}
				}
				// A block or dodge replaces any pending attack steps; EndCounter decides after
				// 0.35 s whether a counter attack follows.
				if( counterFlg ){
					AllChancelInvog();
					attackCount=0;
					slashEffCount=0;
					attackEnableFlg=false;
					Invoke( "EndCounter", 0.35f);
				}
			}
		}
	}
	/// <summary>
	/// Performs a counter with no swipe and no timing check: it always succeeds, as a block when
	/// paryAttackFlg is set and as a dodge otherwise.
	/// </summary>
	public void AutoCounter( ){
		if( !counterFlg ){
			counterFlg=true;
			counterAttackFlg=true;
			if( GlobalParam.paryAttackFlg ){
				parySuccseceFlg=true;
				avatar.Play("Block");
			}else{
				voidSuccseceFlg=true;
				avatar.Play("M_Avoid");
				Time.timeScale=0.1f;
				Invoke("TimeScalReset",0.025f);
			}
			characterControoler.setting.soundController.SoundPlay(25);
			AllChancelInvog();
			attackCount=0;
			slashEffCount=0;
			attackEnableFlg=false;
			Invoke( "EndCounter", 0.35f);

			// When autoCounterFlg is false, each use spends one AutoCounterNum and starts the 60 s
			// recharge if it is not already running.
			if( !GlobalParam.autoCounterFlg ){
				GlobalParam.AutoCounterNum--;
				setting.battleView.ShowCounterText(3);
				if( !StartAutoCounterCrutinFlg ){
					StartAutoCounterCrutinFlg=true;
					// Zeroing the count makes the recharge run a full 60 s from this use.
					GlobalParam.AutoCounterRetyageTime=0;
					StopCoroutine("AutoCounterRetyage");
					StartCoroutine("AutoCounterRetyage");
				}
			}
		}
	}

	/// <summary>
	/// Counts whole seconds of scaled time in GlobalParam; at 60 it refills the stock from
	/// abirtyBunas[35] and stops itself by name.
	/// </summary>
	IEnumerator AutoCounterRetyage(){
		while(true){
			GlobalParam.AutoCounterRetyageTime++;
			if( GlobalParam.AutoCounterRetyageTime>=60 ){
				StartAutoCounterCrutinFlg=false;
				GlobalParam.AutoCounterNum=(int)GlobalParam.abirtyBunas[35];
				StopCoroutine("AutoCounterRetyage");
			}
			yield return new WaitForSeconds(1f);	
		}	
	}

	/// <summary>
	/// Runs 0.35 s after a block or dodge. A successful counter plays its attack animation and
	/// schedules ShowSlashEff, which leads on to AttackDo; a guard without counter timing goes idle
	/// after 0.3 s; a miss just unlocks.
	/// </summary>
	void EndCounter(){
		if( parySuccseceFlg ){

			GameObject obj=Instantiate(characterControoler.setting.guardEff , centerPos, characterControoler.setting.guardEff.gameObject.transform.rotation) as GameObject;
			Destroy(obj,1f);
			characterControoler.setting.soundController.SoundPlay(14);
			if( counterAttackFlg ){
				Time.timeScale=0.1f;
				Invoke("TimeScalReset",0.025f);
				avatar.Play("BlockAttack");
				CancelInvoke ("attackEnableFlgOn");
				CancelInvoke ("ShowSlashEff");
				Invoke( "attackEnableFlgOn",0.67f);
				if( GlobalParam.playerSex==0){
					Invoke( "ShowSlashEff",0.45f);
				}else{
					Invoke( "ShowSlashEff",0.45f);
				}
				CheckCounterBunus();

			}else{
				CancelInvoke ("StanbayMode");
				Invoke( "StanbayMode",0.3f);
			}
		}else if(voidSuccseceFlg){
			if( counterAttackFlg ){
				avatar.Play("RunAttack");
				CancelInvoke ("attackEnableFlgOn");
				CancelInvoke ("ShowSlashEff");
				if( GlobalParam.playerSex==0){
					Invoke( "attackEnableFlgOn",0.45f);
					Invoke( "ShowSlashEff",0.15f);
				}else{
					Invoke( "attackEnableFlgOn",0.58f);
					Invoke( "ShowSlashEff",0.4f);
				}
				CheckCounterBunus();
			}else{
				CancelInvoke ("StanbayMode");
				Invoke( "StanbayMode",0.3f);
			}
		}else{
			// No success flag means the swipe hit nothing, so control returns at once.
			attackEnableFlg=true;
			counterFlg=false;
			parySuccseceFlg=false;
			voidSuccseceFlg=false;
			counterAttackFlg=false;
		}
	}
	/// <summary>
	/// Called on each counter attack; it speeds up the special attack gauges and updates the
	/// counter chain display.
	/// </summary>
	void CheckCounterBunus(){

		if( PlayerPrefs.GetInt("Abirty7") != 0 ){
			if( PlayerPrefs.GetInt("Abirty0") != 0 ){
				// The addition uses integer division; e.g. a max of 15, base 20, step 5 and level
				// 3 give 15*30/100 = 450/100 = 4.
				finishAttackCount+=finishAttackMaxCount*(SkillData.SkillDatas[7,3]+ SkillData.SkillDatas[7,4]*(PlayerPrefs.GetInt("Abirty7")-1) )/100;	
			}
			if( PlayerPrefs.GetInt("Abirty6") != 0 ){
				jumpAttackCount+=jumpAttackMaxCount*(SkillData.SkillDatas[7,3]+ SkillData.SkillDatas[7,4]*(PlayerPrefs.GetInt("Abirty7")-1) )/100;	
			}
		}

		// With ability 8, the chain panel tweens in on the first counter and each later counter
		// bumps the label.
		if( PlayerPrefs.GetInt("Abirty8") != 0 ){
			GlobalParam.counterChain++;
			if( !characterControoler.setting.counterChainObj.activeSelf ){
				characterControoler.setting.counterChainObj.SetActive(true);
				characterControoler.setting.counterChainObj.GetComponent<TweenScale>().ResetToBeginning();
				characterControoler.setting.counterChainObj.GetComponent<TweenPosition>().ResetToBeginning();
				characterControoler.setting.counterChainObj.GetComponent<TweenScale>().PlayForward();
				characterControoler.setting.counterChainObj.GetComponent<TweenPosition>().PlayForward();

			}
			characterControoler.setting.counterChainLabel.text= GlobalParam.counterChain.ToString();
			characterControoler.setting.counterChainLabel.GetComponent<TweenScale>().ResetToBeginning();
			characterControoler.setting.counterChainLabel.GetComponent<TweenScale>().PlayForward();
			// The label grows with the chain: 50 below 3, 60 below 6, 70 below 10, and 80 from 10
			// up.
			if( GlobalParam.counterChain < 3 ){
				characterControoler.setting.counterChainLabel.fontSize=50;
			}else if( GlobalParam.counterChain <6 ){
				characterControoler.setting.counterChainLabel.fontSize=60;
			}else if( GlobalParam.counterChain <10 ){
				characterControoler.setting.counterChainLabel.fontSize=70;
			}else{
				characterControoler.setting.counterChainLabel.fontSize=80;
			}
		}
	}
	/// <summary>
	/// Returns to the chosen game speed rather than to 1.
	/// </summary>
	void TimeScalReset(){
		Time.timeScale=GlobalParam.gameSpeed;
	}
	void OnOn(Vector2 pos){
		Vector3 wPos = Camera.main.ScreenToWorldPoint (new Vector3(pos.x,pos.y,5));
	}
	/// <summary>
	/// A knock-down cancels pending actions, blocks input through DamageFlg for 1.7 s and resets
	/// the counter chain.
	/// </summary>
	public void GetDamage( int type){
		if( !GlobalParam.openMenuButtonFlg ){
			avatar.Play("Down");
			AllChancelInvog();
			DamageFlg=true;
			setting.soundController.SoundPlay(26);
			characterControoler.setting.counterChainObj.GetComponent<TweenScale>().PlayReverse();
			characterControoler.setting.counterChainObj.GetComponent<TweenPosition>().PlayReverse();
			GlobalParam.counterChain=0;
			Invoke("DamageFlgDown",1.7f);
			Invoke("DownSoundPlay",0.4f);
		}

	}
	/// <summary>
	/// Runs 0.4 s into the knock-down and also deactivates the chain panel after its reverse tween
	/// has begun.
	/// </summary>
	void DownSoundPlay(){
		setting.soundController.SoundPlay(31);
		characterControoler.setting.counterChainObj.SetActive(false);
	}
	/// <summary>
	/// Ends the knock-down by returning to idle first and then clearing DamageFlg.
	/// </summary>
	void DamageFlgDown(){
		CancelInvoke("DamageFlgDown");
		StanbayMode();
		DamageFlg=false;
	}
	bool DamageFlg;
	/// <summary>
	/// The spell chosen in DoMagic, read when InstanceMagicObj fires 0.7 s later.
	/// </summary>
	int tmoMagicID=0;

	bool DoMagicFlg=false;
	/// <summary>
	/// Setting counterFlg also blocks taps and swipes during the cast; attackEnableFlgOn clears
	/// DoMagicFlg 0.9 s later, which allows the next spell. MP is not checked here.
	/// </summary>
	public void DoMagic( int ID){
		if( !DamageFlg  && !DoMagicFlg ){
			tmoMagicID=ID;
			avatar.Play("Spell");

			AllChancelInvog();
			Invoke( "attackEnableFlgOn",0.9f);
			attackEnableFlg=false;
			counterFlg=true;
			DoMagicFlg=true;
			Invoke( "InstanceMagicObj", 0.7f);
			characterControoler.setting.soundController.SoundPlay(20);
			setting.magicCercle.SetActive(true);
			// Only ParticleSystems on the circle object itself are restarted, not those on its
			// children.
			ParticleSystem[] pss = setting.magicCercle.GetComponents<ParticleSystem>();
			for(int i=0;i<pss.Length;i++){
				pss[i].Play();
			}
			Invoke( "HideMagicCercle", 1.5f);
			
		}
	}
	void HideMagicCercle(){
		setting.magicCercle.SetActive(false);
	}
	/// <summary>
	/// Spends MP, starts the spell cooldown icon and then applies the effect of the chosen spell.
	/// </summary>
	void InstanceMagicObj(){
		int targetIndex=0;
		double hp=0;
		// The reduction percentage is truncated to an int before use, and the cost never drops
		// below 1; e.g. a cost of 10 with 25 gives 7.5, and with 100 gives 1.
		float cost=SkillData.MagicDatas[tmoMagicID,1]*(1-((int)GlobalParam.abirtyBunas[1]/100f));
		if( cost < 1){
			cost=1;
		}
		GlobalParam.nowMP-=cost;
		PlayerPrefs.SetFloat("NowMP",GlobalParam.nowMP);
		characterControoler.setting.magicControoler.ShowMagicWindow();
		characterControoler.setting.magicControoler.magicIcon[tmoMagicID].StartRetyage();
		Vector3 pos;
		switch( tmoMagicID ){
		case 0 :
			// Targets the ready enemy with the most HP; if none has positive HP, index 0 is used,
			// and with slot 0 empty the spell lands where the player stands.
			for( int i=0;  i < characterControoler.setting.enemyControoler.GetLength(0);i++){
				if( characterControoler.setting.enemyControoler[i] !=null  && characterControoler.setting.enemyControoler[i].stanbyFlg && hp < characterControoler.setting.enemyControoler[i].HP ){
					targetIndex=i;
					hp = characterControoler.setting.enemyControoler[i].HP;
				}
			}
			pos=characterControoler.setting.enemyControoler[targetIndex] !=null ? characterControoler.setting.enemyControoler[targetIndex].centerPos : gameObject.transform.position;
			break;
		case 1 :
				pos=new Vector3(0.8f, 0, 4.5f);
			break;
		default:
				pos=gameObject.transform.position;
			break;
		}
		
		GameObject obj=null;
		// Spell 4 spawns no object, so obj stays null; spells 2 and 3 keep their object so that
		// EndBuff and EndGoldUp can fade it.
		if( tmoMagicID !=4 ){
			obj=Instantiate(characterControoler.setting.MagicObj[tmoMagicID],  pos, characterControoler.setting.MagicObj[tmoMagicID].transform.rotation) as GameObject;
		}
		double Damage=0;
		switch( tmoMagicID ){
			case 0:
			// The skill percentage grows by 1.65 per level; e.g. ATK 100, base 200, step 50 and
			// level 3 give 200+50*2.7225 ≈ 336.1, and abirtyBunas[2] at 10 raises it to ≈ 369.7.
			Damage=ATK* (SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,3]+ SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,4]*Mathf.Pow(1.65f,PlayerPrefs.GetInt("Abirty"+SkillData.MagicDatas[tmoMagicID ,0])-1) )/100;
			Damage+=Damage* GlobalParam.abirtyBunas[2]/100;
			obj.GetComponent<MulchHit>().subEff=3;
			obj.GetComponent<MulchHit>().StartMulChiHit(characterControoler,0,1,targetIndex,Damage,0,false);
			characterControoler.setting.soundController.SoundPlay(21);
			break;
		case 1:
			Damage=ATK* (SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,3]+ SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,4]*Mathf.Pow(1.65f,PlayerPrefs.GetInt("Abirty"+SkillData.MagicDatas[tmoMagicID ,0])-1) )/100;
			Damage+=Damage* GlobalParam.abirtyBunas[2]/100;
			// Fifty hits, 0.2 s apart, with target -1.
			obj.GetComponent<MulchHit>().StartMulChiHit(characterControoler,0.2f,50,-1,Damage,0,false);

				break;
		case 2:
			// Lasts 30 s, extended by abirtyBunas[33] percent; e.g. 50 gives 45 s.
			GlobalParam.buffTime=30 * ( 1+ (int)GlobalParam.abirtyBunas[33]/100f);

			StartCoroutine( "BuffTimeCount");
			buffObj=obj;
			characterControoler.setting.soundController.SoundPlay(22);
			break;
		case 3:
			// Stored as a fraction; e.g. a base of 50 and a step of 10 at level 2 give 0.6.
			GlobalParam.AttackGoldBunas=( SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0 ] , 3] +SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0 ] , 4]*(PlayerPrefs.GetInt("Abirty"+SkillData.MagicDatas[tmoMagicID ,0])-1))/100f;
			GlobalParam.goldUpTime=30 * ( 1+ (int)GlobalParam.abirtyBunas[33]/100f);

			StartCoroutine( "GoldTimeCount");
			goldUPObj=obj;
			characterControoler.setting.soundController.SoundPlay(23);
			break;
		case 4:
			GlobalParam.PetBustBunas=(SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,3]+ SkillData.SkillDatas[SkillData.MagicDatas[tmoMagicID ,0] ,4]*(PlayerPrefs.GetInt("Abirty"+SkillData.MagicDatas[tmoMagicID ,0])-1))/100f;
			// The pet burst lasts 60 s before extension, and its countdown is stopped before
			// restarting so that only one instance ticks.
			GlobalParam.PetBustBunasTime=60 * ( 1+ (int)GlobalParam.abirtyBunas[33]/100f);
			StopCoroutine( "DragonGuffTimeCount");
			StartCoroutine( "DragonGuffTimeCount");
			characterControoler.setting.petControoler.StartPetBurst();
			characterControoler.setting.soundController.SoundPlay(24);
			break;
		}
	}


	/// <summary>
	/// Ticks once per scaled second; when the time reaches zero it ends the buff and stops itself,
	/// and GoldTimeCount and DragonGuffTimeCount follow the same pattern.
	/// </summary>
	IEnumerator BuffTimeCount(){
		while(true){
			if( GlobalParam.buffTime > 0){
				GlobalParam.buffTime--;
				if( GlobalParam.buffTime <=0){
					EndBuff();
					StopCoroutine("BuffTimeCount");
				}
			}
			yield return new WaitForSeconds(1f);	
		}


		}
	IEnumerator GoldTimeCount(){
		while(true){
			if( GlobalParam.goldUpTime > 0){
				GlobalParam.goldUpTime--;
				if( GlobalParam.goldUpTime <=0){
					EndGoldUp();
					StopCoroutine("GoldTimeCount");
				}
			}
			yield return new WaitForSeconds(1f);	
		}
	}
	IEnumerator DragonGuffTimeCount(){
		while(true){
			if( GlobalParam.PetBustBunasTime > 0){
				GlobalParam.PetBustBunasTime--;
				if( GlobalParam.PetBustBunasTime <=0){
					EndPetBust();
					StopCoroutine("DragonGuffTimeCount");
				}
			}
			yield return new WaitForSeconds(1f);	
		}
	}
	/// <summary>
	/// Turning looping off lets the particles finish instead of vanishing; the object is destroyed
	/// 1 s later and the timer is zeroed.
	/// </summary>
	void EndBuff(){
		ParticleSystem[] pss = buffObj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < pss.Length; i++) {
			pss [i].loop = false;
		}
		Destroy (buffObj, 1.0f);

		GlobalParam.buffTime= 0;
	}
	/// <summary>
	/// Same fade as EndBuff, and it also clears the gold bonus so that it stops applying.
	/// </summary>
	void EndGoldUp(){
		ParticleSystem[] pss = goldUPObj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < pss.Length; i++) {
			pss [i].loop = false;
		}
		Destroy (goldUPObj,1.0f);
		GlobalParam.goldUpTime= 0;
		GlobalParam.AttackGoldBunas=0;
	}
	/// <summary>
	/// Stops the pet burst and clears both its bonus and its timer.
	/// </summary>
	void EndPetBust(){
		characterControoler.setting.petControoler.EndPetBurst();

		GlobalParam.PetBustBunas=0;
		GlobalParam.PetBustBunasTime=0;
	}
}
