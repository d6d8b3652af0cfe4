/*
 * Reads the player's saved gold, gems, MP and purchase count into GlobalParam. It then rebuilds
 * GlobalParam.abirtyBunas from scratch out of parks, pet skills, the skill tree, weapon abilities
 * and worn armour, and derives MaxMP from it. The attack and gold formulas read abirtyBunas, so
 * they reflect the latest sum; GetUnitParam can redo the sum first. GameDataInstance writes the
 * keys a new save needs.
 */
using UnityEngine;

/// <summary>
/// Static helpers that load the player's state from PlayerPrefs, sum the ability bonuses and give
/// the unit's and the mini dragon's attack and an enemy's gold.
/// </summary>
public class GetState : MonoBehaviour {

	//	+-----------------------------------------+
	//	|　プレイヤーステータス読み込み
	//	+-----------------------------------------+
	public static void GetPlayerStatsu(){
		// 所持ゴールド・ジェムは文字列で保存されている
		GlobalParam.haveGold = double.Parse(PlayerPrefs.GetString("HaveGold"));
		// These keys must hold numeric strings before this runs; GameDataInstance writes "0".
		GlobalParam.haveGem = double.Parse(PlayerPrefs.GetString("HaveGem"));
		GlobalParam.nowMP = PlayerPrefs.GetFloat("NowMP");
		GlobalParam.weponLevelUpTime = PlayerPrefs.GetInt("weponLevelUpTime");

		SumAbirtyBunas();
		// Abilities must be summed first, because MaxMP reads abirtyBunas[3].
		SumMaxMP();
	}

	/// <summary>
	/// Runs as each window closes: with allFlg the abilities and MaxMP are summed again first.
	/// </summary>
	public static double GetUnitParam(bool allFlg, int level){
		if(allFlg){
			SumAbirtyBunas();
			SumMaxMP();
		}
		return GetPlayerATK(level, true);
	}

	//	+-----------------------------------------+
	//	|　攻撃力
	//	+-----------------------------------------+
	public static double GetPlayerATK(int level, bool bunasFlg){
		// Level 0 gives 3; the 5% step per level keeps pace with EnemyDataBuilder.EnemyBaseHP.
		double atk = 3.0 * (level + 1) * System.Math.Pow(1.05, level);

		// Level 10 gives 3 × 11 × 1.05^10 ≈ 53.8. With a weapon percent of 50 and ability 22 at
		// 20, the first factor is 1 + 0.5 × 1.2 = 1.6. Abilities 0 and 11 totalling 30 then
		// multiply by 1.3.
		if(bunasFlg){
			// 武器の攻撃力% (WeaponListPlate の表示と同じ式)
			double weaponPar = GetWeaponATKPar();
			atk *= 1 + weaponPar / 100.0 * (1 + GlobalParam.abirtyBunas[22] / 100.0);
			// 攻撃力アップ (0 と 11)
			atk *= 1 + (GlobalParam.abirtyBunas[0] + GlobalParam.abirtyBunas[11]) / 100.0;
		}
		return atk;
	}

	//ミニドラゴンの攻撃力
	public static double GetPetATK(int level){
		// Level 10 gives 2 × 11 × 1.05^10 ≈ 35.8 before ability 26 is applied.
		double atk = 2.0 * (level + 1) * System.Math.Pow(1.05, level);
		atk *= 1 + GlobalParam.abirtyBunas[26] / 100.0;
		return atk;
	}

	/// <summary>
	/// Gold for an enemy of that HP, type 0 monster, 1 boss. Abilities 5, 6 and 7 are in hundredths
	/// of a percent.
	/// </summary>
	public static double GetDefaltGetSoul(double hp, int type){
		// For 100 HP this gives 25 gold. A bonus total of 500 makes it 26.25; nothing rounds after
		// the bonus.
		double gold = System.Math.Ceiling(hp / 4);
		double bunas = GlobalParam.abirtyBunas[5];
		if(type == 0){
			bunas += GlobalParam.abirtyBunas[6];
		} else {
			bunas += GlobalParam.abirtyBunas[7];
		}
		gold *= 1 + bunas / 10000.0;
		return gold;
	}

	//武器の攻撃力% (WeaponListPlate.SkillTextBuild の plateType 0)
	static double GetWeaponATKPar(){
		int weponNum = PlayerPrefs.GetInt("WeponNum");
		int weaponLevel = PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex);
		// Weapon 0 or 1 steps 5 per level, and weapon 3 steps 15.
		float addPar = Mathf.Max(5, 5 + (weponNum - 1) * 5);
		// This is column 2 plus an arithmetic series that starts at column 3. With column 2 at 0,
		// column 3 at 10, a step of 5 and level 3: (10 + 10 + 10) / 2 × 3 = 45. Level 0 leaves
		// column 2 alone.
		float par = ItemData.WeaponDatas[weponNum, 2] + (ItemData.WeaponDatas[weponNum, 3] + ItemData.WeaponDatas[weponNum, 3] + addPar * (weaponLevel - 1)) / 2 * weaponLevel;
		return par;
	}

	//	+-----------------------------------------+
	//	|　アビリティ効果の合計
	//	+-----------------------------------------+
	static void SumAbirtyBunas(){
		// The array is zeroed in place, so every holder of this array reference sees the new sum.
		double[] bunas = GlobalParam.abirtyBunas;
		for(int i = 0; i < bunas.Length; i++){
			bunas[i] = 0;
		}

		// パーク (16-19 は防具の計算に使うので最初に)
		for(int i = 0; i < ParkWindowControoler.ParkDatas.GetLength(0); i++){
			// Column 0 is the target ability and column 1 the amount per park level. A park never
			// bought reads level 0 and adds nothing.
			bunas[ParkWindowControoler.ParkDatas[i, 0]] += ParkWindowControoler.ParkDatas[i, 1] * PlayerPrefs.GetInt("ParkLevel" + i);
		}

		// ペットのスキル (レベルで解放)
		int petLevel = PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID);
		for(int i = 0; i < PetData.PetSkillDatas.GetLength(0); i++){
			// Column 0 is the unlock level, compared with petLevel + 1. A skill at 5 counts once
			// petLevel is 4.
			if(PetData.PetSkillDatas[i, 0] <= petLevel + 1){
				bunas[(int)PetData.PetSkillDatas[i, 2]] += PetData.PetSkillDatas[i, 3];
			}
		}

		// スキルツリー (PlayerSkillDetealWindow の現在の効果と同じ)
		for(int i = 0; i < SkillData.PlayerSuperSkillDatas.GetLength(0); i++){
			if(PlayerPrefs.HasKey("PlayerSkill" + i)){
				int level = PlayerPrefs.GetInt("PlayerSkill" + i);
				int effect;
				// Column 6 at zero means linear growth; otherwise the base is added to
				// getAvarageNum's result.
				if(SkillData.PlayerSuperSkillDatas[i, 6] == 0){
					effect = SkillData.PlayerSuperSkillDatas[i, 5] * level;
				} else {
					effect = SkillData.PlayerSuperSkillDatas[i, 5] + (int)GlobalParam.getAvarageNum(SkillData.PlayerSuperSkillDatas[i, 5], SkillData.PlayerSuperSkillDatas[i, 6], level);
				}
				bunas[SkillData.PlayerSuperSkillDatas[i, 4]] += effect;
			}
		}

		// 武器の能力: 進化で引き継いだ値
		for(int t = 0; t < bunas.Length; t++){
			if(PlayerPrefs.HasKey("MasterAbrtyiNum" + t)){
				bunas[t] += PlayerPrefs.GetInt("MasterAbrtyiNum" + t);
			}
		}
		// 武器の能力: 今の武器で習得したもの (WeaponListPlate の表示と同じ)
		int weponNum = PlayerPrefs.GetInt("WeponNum");
		for(int i = 0; i < ItemData.WeaponSkillDatas.GetLength(0); i++){
			if(ItemData.WeaponSkillDatas[i, 7] != weponNum) continue;
			int level = PlayerPrefs.GetInt("WeaponAbirty" + i);
			if(level <= 0) continue;
			int type = (int)ItemData.WeaponSkillDatas[i, 3];
			// With a carried-over value, only the per-level column 5 counts. Otherwise the first
			// level gives column 4. With 10 and 2 at level 3, that is 6 versus 14.
			if(PlayerPrefs.HasKey("MasterAbrtyiNum" + type)){
				bunas[type] += ItemData.WeaponSkillDatas[i, 5] * level;
			} else {
				bunas[type] += ItemData.WeaponSkillDatas[i, 4] + ItemData.WeaponSkillDatas[i, 5] * (level - 1);
			}
		}

		// 装備中の防具 (部位 2-5、効果はアビリティ 16-19 で上がる)
		for(int s = 2; s <= 5; s++){
			int id = PlayerPrefs.GetInt("QuipedArmer" + s + "_" + GlobalParam.playerDataIndex);
			// Unworn or invalid ids are skipped.
			if(id < 0 || id >= ItemData.ArmarDatas.GetLength(0)) continue;
			int level = PlayerPrefs.GetInt("ArmarLevel" + id);
			if(level < 1) level = 1;
			// Slot 2 uses ability 16 and slot 5 uses 19; a value of 50 multiplies the slot's
			// effects by 1.5. Armour that raises 16–19 also lifts the slots handled after it.
			double armarBunas = 1 + bunas[16 + s - 2] / 100.0;
			// Columns 2, 5, 8 and 11 hold an ability type, followed by its base and its per-level
			// step; -1 marks an empty entry.
			for(int c = 2; c <= 11; c += 3){
				int abirty = ItemData.ArmarDatas[id, c];
				if(abirty == -1) continue;
				bunas[abirty] += (ItemData.ArmarDatas[id, c + 1] + ItemData.ArmarDatas[id, c + 2] * (level - 1)) * armarBunas;
			}
		}
	}

	//	+-----------------------------------------+
	//	|　MP最大値
	//	+-----------------------------------------+
	static void SumMaxMP(){
		// 魔法スキルのレベル毎に MPコスト*1.2 (SkillListPlate と同じ)
		float maxMP = 0;
		for(int i = 0; i < SkillData.MagicDatas.GetLength(0); i++){
			// The cost × 1.2 is truncated per skill, so a cost of 7 gives 8, and level 2 of that
			// skill adds 16.
			maxMP += PlayerPrefs.GetInt("Abirty" + SkillData.MagicDatas[i, 0]) * (int)(SkillData.MagicDatas[i, 1] * 1.2f);
		}
		maxMP *= (float)(1 + GlobalParam.abirtyBunas[3] / 100.0);
		GlobalParam.MaxMP = maxMP;

		// Keeps nowMP from exceeding a MaxMP that has just dropped.
		if(GlobalParam.nowMP > GlobalParam.MaxMP){
			GlobalParam.nowMP = GlobalParam.MaxMP;
		}
	}

	//	+-----------------------------------------+
	//	|　新しいゲームのセーブデータ
	//	+-----------------------------------------+
	public static void GameDataInstance(){
		// Time stamps are stored as DateTime ticks in strings.
		string now = System.DateTime.Now.Ticks.ToString();

		// 文字列で保存して parse される値
		PlayerPrefs.SetString("HaveGold", "0");
		PlayerPrefs.SetString("HaveGem", "0");
		PlayerPrefs.SetString("GiftMissonProgress0", "0");
		PlayerPrefs.SetString("GiftMissonProgress1", "0");
		PlayerPrefs.SetString("GiftMissonProgress4", "0");
		PlayerPrefs.SetString("GiftMissonProgress5", "0");
		PlayerPrefs.SetString("GiftMissonProgress6", "0");

		// 時刻 (Ticks)
		PlayerPrefs.SetString("TorejyarDropTime", now);
		PlayerPrefs.SetString("BurstRetyageTime", now);
		PlayerPrefs.SetString("MPRechageTime", now);
		PlayerPrefs.SetString("SleepBunasTime", now);
		// 最初のログインボーナスはすぐに受け取れる
		PlayerPrefs.SetString("GetLoginBunasTime", "0");
		PlayerPrefs.SetString("SleepBunasGold", "0");

		// ステージ1 (StartMissionID 0) から
		PlayerPrefs.SetInt("ClearDansion", -1);
		PlayerPrefs.SetInt("PreClearMissonID", -1);
		// The boss bar starts full, at clearMaxpoint.
		PlayerPrefs.SetInt("BossApperBar", GlobalParam.clearMaxpoint);

		// 購入数 (1/10/100 の切り替えは 0 を変えない)
		PlayerPrefs.SetInt("playerLevelUpTime", 1);
		PlayerPrefs.SetInt("petLevelUpTime", 1);
		PlayerPrefs.SetInt("weponLevelUpTime", 1);

		// 各部位の最初の防具を所持して装備
		for(int s = 2; s <= 5; s++){
			// Slot 2 gets row 0, slot 3 row 8, slot 4 row 16 and slot 5 row 24; this is the same
			// (slot − 2) × 8 offset ItemGenerateWindow uses for icon numbers.
			int row = (s - 2) * 8;
			PlayerPrefs.SetInt("QuipedArmer" + s + "_" + GlobalParam.playerDataIndex, row);
			PlayerPrefs.SetInt("ArmarLevel" + row, 1);
		}
	}
}
