/*
 * Controls a pet that auto-attacks during normal and boss battle steps. Update counts down a
 * timer, PetAttack picks the first standby enemy, and ShoeNormalAttackEff plays the bite animation
 * and moves the claw effect. HideNormalAttackEff then applies the damage. target and
 * SkillAttackFlg carry over from the effect to the damage step, so HideNormalAttackEff must follow
 * ShoeNormalAttackEff. When PlayerSkill0 exists, every sixth attack becomes an area hit spawned
 * with MulchHit. Burst mode, meaning PetBustBunas above 0, speeds up the timer, shortens the claw
 * tween and raises damage.
 */
using UnityEngine;

public class PetControoler : MonoBehaviour
{
	private Animation dragomnAnimation;
	private CharacterControoler characterControoler;

	private float attackAddTime;
	private double atk;
	public GameObject normalAttackEff;
	public TweenPosition normalAttackTween;
	private int target;
	private int attackCount;
	private bool SkillAttackFlg;

	void Start ()
	{
		dragomnAnimation = GetComponent<Animation> ();
		characterControoler = GetComponent<CharacterControoler> ();
		SetPerPAram ();
		//セッティングをセットする
		Invoke ("SetSetting", 0.01f);
	}

	void SetSetting ()
	{
		characterControoler.setting.petControoler = this;
	}

	//ステータス更新
	public void SetPerPAram ()
	{		
		// ATK follows the saved level of the current petID; call this again after that level
		// changes.
		atk = GetState.GetPetATK (PlayerPrefs.GetInt ("PetLevel" + GlobalParam.petID));
	}

	void Update ()
	{
		if (!GlobalParam.openMenuButtonFlg) {
			if (GlobalParam.nowStep == GlobalParam.STEP.BOSSBATTLE || GlobalParam.nowStep == GlobalParam.STEP.NORMALBATTLE) {
				attackAddTime -= Time.deltaTime;
				if (GlobalParam.PetBustBunas > 0) {
					// In burst the timer drops 2.5 times as fast, so a PetAttackTime of 2 seconds
					// fires every 0.8 seconds.
					attackAddTime -= Time.deltaTime * 1.5f;
				}
				if (attackAddTime < 0) {
					// The timer resets before the search, so when no enemy is on standby the
					// attack is skipped for the whole period.
					attackAddTime = GlobalParam.PetAttackTime;	
					PetAttack ();
				}
			}
		}
	}

	//ペット攻撃
	void PetAttack ()
	{
		for (int i = 0; i < characterControoler.setting.enemyControoler.GetLength (0); i++) {
			if (characterControoler.setting.enemyControoler [i] != null && characterControoler.setting.enemyControoler [i].stanbyFlg) {
				target = i;	

				ShoeNormalAttackEff ();
				break;
			}
		}
	}

	void ShoeNormalAttackEff ()
	{
		dragomnAnimation.Play ("bite");
		if (GlobalParam.PetBustBunas > 0) {
			Invoke ("PlayIdel", 0.3f);
		} else {
			Invoke ("PlayIdel", 0.8f);
		}
		// The combo counter grows only once PlayerSkill0 is saved; reaching 6 resets it.
		if (PlayerPrefs.HasKey ("PlayerSkill0")) {
			attackCount++;
		}
		normalAttackEff.SetActive (true);
		if (attackCount >= 6) {
			//6回に1回は敵全体攻撃
			normalAttackTween.ResetToBeginning ();
			// The area attack moves to a fixed point instead of an enemy's center.
			normalAttackTween.to = new Vector3 (0.8f, 0, 4.5f);
			normalAttackTween.Play ();
			SkillAttackFlg = true;
			attackCount = 0;
		} else {	
			normalAttackTween.ResetToBeginning ();
			normalAttackTween.to = characterControoler.setting.enemyControoler [target].centerPos;
			normalAttackTween.Play ();
		}
		characterControoler.setting.soundController.SoundPlay (16);
	}	

	void PlayIdel ()
	{
		dragomnAnimation.Play ("idle");
	}

	//攻撃判定
	void DoAttack ()
	{
		double damage = atk;

		if (GlobalParam.PetBustBunas > 0) {
			damage *= 1 + GlobalParam.PetBustBunas;
		}

		if (SkillAttackFlg) {
			SkillAttackFlg = false;
			//スキルアタック
			damage = damage * (1 + (PlayerPrefs.GetInt ("PlayerSkill0") - 1) * 0.5) * 6;
			damage += damage * GlobalParam.abirtyBunas [27] / 100;

			GameObject skillAttackEff = Instantiate (characterControoler.setting.petSkillAttackEff, normalAttackEff.transform.position, characterControoler.setting.petSkillAttackEff.transform.rotation);
			MulchHit mulchHit = skillAttackEff.AddComponent<MulchHit> ();
			mulchHit.petFlg = true;
			// One round against target -1 with no current-enemy limit. Setting ObjDellFlg just
			// after this still works, because the flag is first read after the first 0.1-second
			// wait.
			mulchHit.StartMulChiHit (characterControoler, 0.1f, 1, -1, damage, 1, false);
			mulchHit.ObjDellFlg = true;
			characterControoler.setting.soundController.SoundPlay (18);
		} else {
			// A normal bite hits the stored target once, with effect 1, no sub effect, and the pet
			// flag set.
			characterControoler.DoAttack (target, damage, 1, -1, true);
		}		
	}

	//赤龍の爪攻撃を消す
	public void HideNormalAttackEff ()
	{
		DoAttack ();
		normalAttackEff.SetActive (false);
	}
		
	public void StartPetBurst ()
	{
		// Burst halves the claw tween's duration, from the 1 second restored in EndPetBurst to
		// 0.5.
		normalAttackTween.duration = 0.5f;
		GetComponent<TweenScale> ().PlayForward ();
	}

	public void EndPetBurst ()
	{
		normalAttackTween.duration = 1f;
		GetComponent<TweenScale> ().PlayReverse ();
	}
}
