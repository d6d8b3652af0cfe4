/*
 * Repeats one damage hit at a fixed interval through CharacterControoler.DoAttack until
 * maxHitCount rounds are done, then cleans up. It is added with AddComponent and must then be
 * started with StartMulChiHit, which stores the parameters and launches the coroutine. For an
 * untargeted hit limited to current enemies, it takes a snapshot of the enemy slots and strikes
 * only slots that still hold the same enemy. When finished, it either stops its particles looping
 * and destroys its object two seconds later, or removes only itself.
 */
using UnityEngine;
using System.Collections;

public class MulchHit : MonoBehaviour
{	
	private CharacterControoler characterControoler;
	private EnemyControoler[] EnemyControoler;
	private float upDataTime;
	private int maxHitCount;
	private int hitCount;
	private int tmpTarget;
	private double damage;
	private int effectID;
	private bool NowEnemyOnlyFlg;
	public bool ObjDellFlg;
	public int subEff = -1;
	public bool petFlg;

	public void StartMulChiHit (CharacterControoler _characterControoler, float _upDataTime, int _maxHitCount, int _tmpTarget, double _damage, int _effectID, bool _NowEnemyOnlyFlg)
	{
		characterControoler = _characterControoler;
		upDataTime = _upDataTime;
		maxHitCount = _maxHitCount;
		tmpTarget = _tmpTarget;
		damage = _damage;
		effectID = _effectID;
		NowEnemyOnlyFlg = _NowEnemyOnlyFlg;

		//現在の敵に限定する値と、ターゲットの値が-1（単体攻撃ではない）なら、現在の敵のみ攻撃する
		if (NowEnemyOnlyFlg && tmpTarget == -1) {
			// The snapshot copies references only, so a slot later refilled with a new enemy no
			// longer matches and is skipped.
			EnemyControoler = new EnemyControoler[characterControoler.setting.enemyControoler.GetLength (0)];
			for (int i = 0; i < characterControoler.setting.enemyControoler.GetLength (0); i++) {
				EnemyControoler [i] = characterControoler.setting.enemyControoler [i];
			}	
		}
		StartCoroutine ("MalchHitDo");
	}

	IEnumerator MalchHitDo ()
	{
		while (true) {
			if (hitCount < maxHitCount) {
				if (NowEnemyOnlyFlg && tmpTarget == -1) {	
					for (int i = 0; i < characterControoler.setting.enemyControoler.GetLength (0); i++) {
						if (EnemyControoler [i] == characterControoler.setting.enemyControoler [i]) {
							characterControoler.DoAttack (i, damage, effectID, subEff, petFlg);
						}
					}
				} else {
					// Without the limit, tmpTarget, including -1, goes straight to DoAttack.
					characterControoler.DoAttack (tmpTarget, damage, effectID, subEff, petFlg);
				}	
				// hitCount counts rounds, not enemies hit.
				hitCount++;
			} else {		
				if (ObjDellFlg) {
					ParticleSystem[] particle = GetComponentsInChildren<ParticleSystem> ();
					for (int i = 0; i < particle.Length; i++) {
						particle [i].loop = false;
					}
					// The two-second delay lets particles already emitted finish before the object
					// goes.
					Invoke ("ObjDestroy", 2f);
					StopCoroutine ("MalchHitDo");
				} else {
					// Destroy(this) removes only this component; the object stays.
					Destroy (this);
				}	
			}	
				
			// The first round fires at once, so 3 hits at 0.1 seconds land at 0, 0.1 and 0.2, and
			// cleanup runs at 0.3.
			yield return new WaitForSeconds (upDataTime);
		}
	}

	//オブジェクトを削除
	void ObjDestroy ()
	{
		Destroy (gameObject);
	}
}
