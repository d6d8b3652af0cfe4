/*
 * Prepares the enemies for a mission, keeping all state in static fields shared by the battle.
 * InstanceEnemyData draws a boss by weight and saves it, draws one normal type for each of three
 * areas, and loads the prefabs into setting. EnemyChoice then picks which prepared type to spawn.
 * BuildEnemyData fills an EnemyControoler's HP and timings from the tables, and ChoiceAttackEnemy
 * with DoCheck flags which enemies may attack. GetGold holds a gold amount and adds it to the
 * total when it removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDataBuilder : MonoBehaviour {

	//	+-----------------------------------------+
	//	|　変数宣言部
	//	+-----------------------------------------+
	public static List<EnemyDataList> enemyDataList = new List<EnemyDataList>();
	public static SettingManerger setting;
	static int maxEncountPar = 0;
	/// <summary>
	/// Table row drawn for each area, or -1 when none was drawn.
	/// </summary>
	static int[] enemyDataIndex = new int[3];
	static int mimicID;

	//	+-----------------------------------------+
	//	|　エネミー出現テーブル作成
	//	+-----------------------------------------+
	public static void InstanceEnemyData(){
		maxEncountPar = 0;
		enemyDataList.Clear();
		// Wraps the mission id into the rows of AreaDatas.
		int stageIndex = GlobalParam.StartMissionID % MissionData.AreaDatas.GetLength(0);
		
		//--------------
		// ボスの決定
		//--------------
		if(!PlayerPrefs.HasKey("BossEnemyID")){
			for(var i= 0;i < MonsterData.BossMonsterEncountData.GetLength(0);i++){
				if(MonsterData.BossMonsterEncountData[i,2] <= GlobalParam.StartMissionID){
					int missonID = MonsterData.BossMonsterEncountData[i,0];
					int par = MonsterData.BossMonsterEncountData[i,1];
					// Every unlocked row gets a weight of at least 1.
					if(par <= 0) par = 1;

					enemyDataList.Add(new EnemyDataList(missonID,par,MonsterData.BossMonstarDBData[missonID,4]));
					
					maxEncountPar += par;
				}else{
					//最終地点以上
					break;
				}
			}

			int currentPar = 0;
			// Weighted draw: with weights 3 and 1, dici is 0 to 3; values 0 to 2 pick the first
			// row, 3 picks the second.
			int dici = Random.Range(0,maxEncountPar);
			for(int j=0;j < enemyDataList.Count;j++){
				currentPar += enemyDataList[j].par;
				
				if(currentPar > dici){
					setting.bossEnemyObj = Resources.Load("Enemy/Enemy_" + MonsterData.BossMonstarDBData[enemyDataList[j].ID,0]) as GameObject;
					PlayerPrefs.SetInt("BossEnemyID",enemyDataList[j].ID);
					break;
				}
			}
		}else{
			setting.bossEnemyObj = Resources.Load("Enemy/Enemy_" + MonsterData.BossMonstarDBData[PlayerPrefs.GetInt("BossEnemyID"),0]) as GameObject;
		}


		//--------------------
		// ノーマル敵出現テーブル作成
		//--------------------
		int mapIDNum = 0;
		int[,] mapArray = new int[2,2];
		enemyDataIndex[0] = -1;
		enemyDataIndex[1] = -1;
		enemyDataIndex[2] = -1;

		for(var j=0;j < 3;j++){
			switch(j){
				case 0:
					mapArray = new int[MonsterData.MonstarEncountData1.GetLength(0),MonsterData.MonstarEncountData1.GetLength(1)];
					mapArray = MonsterData.MonstarEncountData1;
					// Each area's table id is read from column j*2+1.
					mapIDNum = MissionData.AreaDatas[stageIndex,j * 2 + 1];
					break;
				case 1:
					mapArray = new int[MonsterData.MonstarEncountData2.GetLength(0),MonsterData.MonstarEncountData2.GetLength(1)];
					mapArray = MonsterData.MonstarEncountData2;
					mapIDNum = MissionData.AreaDatas[stageIndex,j * 2 + 1];
					break ;
				case 2:
					mapArray = new int[MonsterData.MonstarEncountData3.GetLength(0),MonsterData.MonstarEncountData3.GetLength(1)];
					mapArray = MonsterData.MonstarEncountData3;
					mapIDNum = MissionData.AreaDatas[stageIndex,+ j * 2 + 1];
					break ;
			}
			
		
			maxEncountPar = 0;
			enemyDataList.Clear();
			for(var i=0;i < mapArray.GetLength(0);i++){
				if(mapArray[i,2] <= GlobalParam.StartMissionID){
					int missonID = mapArray[i,0];
					int par = mapArray[i,1];
					if(par <= 0) par = 1;
					enemyDataList.Add(new EnemyDataList(missonID,par,MonsterData.MonstarDBData[missonID,4]));
				
					maxEncountPar += par;
				}else{
					break;
				}
			}
			
			int currentPar = 0;
			int dici = Random.Range(0,maxEncountPar);
			for(int k=0;k < enemyDataList.Count;k++){
				currentPar += enemyDataList[k].par;

				if(currentPar > dici){
					// The prefab is loaded from Resources by the name in table column 0.
					setting.enemyObj[j] = Resources.Load("Enemy/Enemy_" + MonsterData.MonstarDBData[enemyDataList[k].ID,0]) as GameObject;
					enemyDataIndex[j] = enemyDataList[k].ID;
					break;
				}
			}
		}

	//	+-----------------------------------------+
	//	|　レアモンスター作成
	//	+-----------------------------------------+

		setting.enemyObj[3] = Resources.Load("Enemy/Enemy_" + MonsterData.MonstarDBData[34,0]) as GameObject;
		setting.enemyObj[4] = Resources.Load("Enemy/Enemy_" + MonsterData.MonstarDBData[35,0]) as GameObject;
		setting.enemyObj[5] = Resources.Load("Enemy/Enemy_" + MonsterData.MonstarDBData[36,0]) as GameObject;
		
	}

	//	+-----------------------------------------+
	//	|　エネミーData設定
	//	+-----------------------------------------+
	public static void BuildEnemyData(EnemyControoler enemyControoler){
		int missonID = 0;
		float HPKeisuu = GlobalParam.StartMissionID + (int)(GlobalParam.StartMissionID * GlobalParam.StartMissionID * 0.01f);
		double HP = EnemyBaseHP();
		
		if(GlobalParam.bossFlg){
			
			// Worked example: mission 12 with a stage gap of 10 gives seikai 6. The first term is
			// 4.24 and the second is 6 - 12/500000 × 1296 ≈ 5.969. The larger, capped at seikai,
			// is 5.969; the boss HP is base^1.01 times that.
			float seikai = 4 + GlobalParam.StartMissionID % GlobalParam.bossHPKeisuuBetweenStage;
			float bossKeisuu = Mathf.Max((4 + (seikai - 3) / 10) - (((seikai - 4) / 100) * 3),seikai - GlobalParam.StartMissionID / 500000f * (seikai * seikai * seikai * seikai));
			if(bossKeisuu > seikai){
				bossKeisuu = seikai;
			}

			HP = System.Math.Pow(HP,1.01f);
			HP *= bossKeisuu;
			int indexID = enemyControoler.enemyID;
			enemyControoler.rank = MonsterData.BossMonstarDBData[indexID,4];
			enemyControoler.attackInpactTime1 = MonsterData.BossMonstarDBData[indexID,2] / 100f;
			enemyControoler.attackInpactTime2 = MonsterData.BossMonstarDBData[indexID,3] / 100f;
			enemyControoler.HP = HP;
			enemyControoler.MaxHP = HP;
			enemyControoler.attackTimte = MonsterData.BossMonstarDBData[indexID,5] / 100f;

		}else{

			int dici = Random.Range(0,100);
			int indexID = enemyControoler.enemyID;
			// Rank acts as a percentage, so rank 150 gives 1.5× the base HP.
			HP = HP * MonsterData.MonstarDBData[indexID,4] / 100;
			enemyControoler.enemyID = indexID;
			enemyControoler.rank = MonsterData.MonstarDBData[indexID,4];
			enemyControoler.attackInpactTime1 = MonsterData.MonstarDBData[indexID,2] / 100f;
			enemyControoler.attackInpactTime2 = MonsterData.MonstarDBData[indexID,3] / 100f;
			enemyControoler.HP = HP;
			enemyControoler.MaxHP = HP;
			enemyControoler.attackTimte = MonsterData.MonstarDBData[indexID,5] / 100f;
		}
		
		
		
		
	}

	/// <summary>
	/// At ClearDansion 0, stage is 1 and e is 4. HP is (2 + 16 × 4/419) × 11 ≈ 23.7, with a floor
	/// of 15.
	/// </summary>
	public static double EnemyBaseHP(){
		int stage = PlayerPrefs.GetInt("ClearDansion") + 1;
		long e = (long)(stage * (4f + (stage*stage/1000f)));
		float kKeisuu = Mathf.Max(10,420 - stage);
		double hp = ((1 + stage + e*e*(e / kKeisuu)) * (10 + stage)); 
		if(hp < 15) hp = 15;
		return hp;
	}

	static void BuildEnemyParam(int indexID,int rank,bool BossFlg,int enemyID){
		int baseHP = 50;
		int addHP = 40;
		int attackConditionMax = 250;
		int missonID = GlobalParam.StartMissionID;
		int MPLevel = 0;
	}

	/// <summary>
	/// Returns [table row, enemyObj slot]. The rare check hits for 9951 to 9999, a base of 49 in
	/// 10000, which ability bonus 9 widens. A rare pick splits 71/22/7% across rows 34/35/36.
	/// Otherwise area 2 gets about 19%, area 1 30%, and area 0 the rest; an area with no draw falls
	/// through.
	/// </summary>
	public static int[] EnemyChoice(){
		int[] returnA = new int[2];
		returnA[0] = -1;
		int enemyTable = 0;
		int dici = Random.Range(0,100);
		int rareDici = Random.Range(0,10000);
		if(rareDici > 9950 - GlobalParam.abirtyBunas[9]){
			int rareMobDici = Random.Range(0,100);
			int MOBindex;
			if(rareMobDici > 92){
				mimicID = 36;//ループ
				MOBindex = 5;
			}else if(rareMobDici > 70){
				mimicID = 35;//U
				MOBindex = 4;
			}else{
				mimicID = 34;//N
				MOBindex = 3;
			}
			returnA[0] = mimicID;
			returnA[1] = MOBindex;
		}else if(dici > 80 && enemyDataIndex[2] != -1){
			returnA[0] = enemyDataIndex[2];
			returnA[1] = 2;
		}else if(dici > 50 && enemyDataIndex[1] != -1){
			returnA[0] = enemyDataIndex[1];
			returnA[1] = 1;
		}else{
			returnA[0] = enemyDataIndex[0];
			returnA[1] = 0;
		}

		return returnA;
	}

	/// <summary>
	/// Checks slots 0, 1, 2, 3 and 6 in this order.
	/// </summary>
	public static void ChoiceAttackEnemy(){
		DoCheck(0);
		DoCheck(1);
		DoCheck(2);
		DoCheck(3);
		DoCheck(6);
	}

	static void DoCheck(int slotIndex){
		// During a boss battle the attacker limit is ignored. A taken slot starts its AttackCheck,
		// and the shared attack flags are cleared.
		if(GlobalParam.enemyAttackNum < GlobalParam.enemyMaxAttackNum || GlobalParam.bossFlg){
		
			if(setting.enemyControoler[slotIndex] != null && !setting.enemyControoler[slotIndex].attackerFlg && !setting.enemyControoler[slotIndex].deadFlg){
				GlobalParam.enemyAttackNum ++;
				setting.enemyControoler[slotIndex].attackerFlg = true;
				setting.enemyControoler[slotIndex].StartCrutin();
				GlobalParam.paryAttackFlg = false;
				GlobalParam.voidAttackFlg = false;
			}
		}
			
	}
}

/// <summary>
/// Dead sets gertGold on this component. InstanceGold schedules DestroyCoin 2 s later, which adds
/// gertGold to haveGold and then destroys the coin.
/// </summary>
public class GetGold : MonoBehaviour {

	public double gertGold;

	public void InstanceGold(){
		Invoke("DestroyCoin",2);
	}

	void DestroyCoin(){
		GlobalParam.haveGold += gertGold;
		Destroy(gameObject);
	}



}
