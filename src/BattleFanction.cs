/*
 * Rolls critical hits. The chance is 100 plus an ability bonus (index 30 for the pet, 13
 * otherwise) out of 10000, capped at 8000, so a bonus of 400 gives 5%.
 */
using UnityEngine;

public class BattleFanction : MonoBehaviour {

	private static float longRangeDamagePar = 0.5f;

	public static void Instance(){
	}

	//クリティカル判定
	public static bool CheckCritical(bool petFlg){
		bool critical = false;
		int CriticalRatio = 100;
		//クリティカルアビリティ取得
		if (petFlg) {
			CriticalRatio += (int)GlobalParam.abirtyBunas [30];
		} else {
			CriticalRatio += (int)GlobalParam.abirtyBunas [13];
		}
		if (CriticalRatio > 8000)
			CriticalRatio = 8000;
		int roll = Random.Range(0,10000);
		if(roll < CriticalRatio)	critical = true;
		return critical;
	}
}
