/*
 * Drives one row of the unit detail list, as a level-up, skill or prestige plate. InstancePlate
 * first calls NeedGold, which prices the row and sets buyCount. It then fills the labels through
 * SkillTextBuild, BuyTextBuild and KoukaTextBuild and enables doButton only when
 * GlobalParam.haveGold covers the price. DoButton spends that cached price, writes the new unit or
 * skill level to PlayerPrefs and calls unitDetealWindow.InstanceSkillList. Unit level is kept
 * under unitLevel plus playerDataIndex and skill level under Abirty plus ID; displayed unit levels
 * are the stored value plus one.
 */
using UnityEngine;

public class SkillListPlate : MonoBehaviour {

	public UILabel		skillNameLabel;
	public UILabel		textLabel;
	public UILabel		needGoldLabel;
	public UILabel		buyTextLabel;
	public UILabel		koukaLabel;
	public UILabel		UnlockLabel;
	public UISprite		icon;

	public UnitDetealWindow	unitDetealWindow;
	/// <summary>
	/// Row of SkillData.SkillDatas and suffix of the Abirty key; column 0 is the unlock level and
	/// column 5 the level cap.
	/// </summary>
	public int			ID;
	public int			plateType;	// 0 がレベルアップ、 1 がスキル、2 は転生での切り替え
	/// <summary>
	/// Price cached by InstancePlate; DoButton checks and charges this value, so the plate must be
	/// rebuilt when gold or levels change.
	/// </summary>
	double				needGold;

	public UIButton		doButton;
	/// <summary>
	/// How many level-ups one press buys; NeedGold sets it and raises 0 to 1.
	/// </summary>
	public int			buyCount;

	public void InstancePlate(){
		// Runs first because it also sets buyCount, which BuyTextBuild and KoukaTextBuild print.
		needGold = NeedGold();

		switch(plateType){
		case 0:
			
			// 攻撃力の表示

				// 購入できるかどうかの判定
				if(GlobalParam.haveGold >= needGold){
					// Enabled only when current gold covers needGold, which can be the cost of
					// several levels.
					doButton.enabled = true; 
					doButton.defaultColor = unitDetealWindow.setting.ButtonEnableColor;
				} else {
					doButton.enabled = false; 
					doButton.defaultColor = unitDetealWindow.setting.ButtonDisEnableColor;
				}

			// スキル名
			if(GlobalParam.langage == 0){
				skillNameLabel.text = "レベルアップ Lv." + (PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1);

				textLabel.text = "攻撃力 [ffee88]" + GlobalParam.NumChangeString(unitDetealWindow.setting.playerControoler.ATK) + "[-]";
			} else {
				skillNameLabel.text = "Level Up Lv." + (PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1);

				textLabel.text = "ATK [ffee88]" + GlobalParam.NumChangeString(unitDetealWindow.setting.playerControoler.ATK) + "[-]";
			}
				buyTextLabel.text = BuyTextBuild();
				koukaLabel.text = KoukaTextBuild();

			// 値段
				needGoldLabel.text = GlobalParam.NumChangeString(needGold);
			break;
		case 1:

			// 購入できるかどうかの判定
			if(GlobalParam.haveGold >= needGold){
				doButton.enabled = true; 
				doButton.defaultColor = unitDetealWindow.setting.ButtonEnableColor;
			} else {
				doButton.enabled = false; 
				doButton.defaultColor = unitDetealWindow.setting.ButtonDisEnableColor;
			}

			// スキルが解放されているかどうかの判定

			if(SkillData.SkillDatas[ID, 0] > PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1 || CheckMaster()){
				
				// A locked or mastered skill stays disabled even when affordable, overriding the
				// gold check above.
				doButton.enabled = false; 
				doButton.defaultColor = unitDetealWindow.setting.ButtonDisEnableColor;

			}

			// スキル名

			if(GlobalParam.langage == 0){
				skillNameLabel.text = SkillData.SkillNameJP[ID];
			} else {
				skillNameLabel.text = SkillData.SkillNameEN[ID];
			}

			// The level is shown only once learned; 0 or a missing key means unlearned.
			if(PlayerPrefs.GetInt("Abirty"+ID) != 0) {
				skillNameLabel.text += " Lv." + PlayerPrefs.GetInt("Abirty"+ID);
			}

			//スキル説明

			textLabel.text = SkillTextBuild();

			// 値段
			if(CheckMaster()){
				// State order: mastered first, then locked by unit level, then unlearned; only a
				// learned skill shows the upgrade and effect texts.
				needGoldLabel.text = "-";

				UnlockLabel.gameObject.SetActive(true);
				buyTextLabel.gameObject.SetActive(false);
				koukaLabel.gameObject.SetActive(false);

				if(GlobalParam.langage == 0){
					UnlockLabel.text = "マスター";
				} else {
					UnlockLabel.text = "Mastered";
				}

			} else {

				if(SkillData.SkillDatas[ID, 0] > PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1){
					UnlockLabel.gameObject.SetActive(true);
					buyTextLabel.gameObject.SetActive(false);
					koukaLabel.gameObject.SetActive(false);
					if(GlobalParam.langage == 0){
						UnlockLabel.text = "Lv" + SkillData.SkillDatas[ID, 0] + "で\nアンロック";
					} else {
						UnlockLabel.text = "Unlock\nLv. " + SkillData.SkillDatas[ID, 0];
					}
				
				} else if(PlayerPrefs.GetInt("Abirty"+ID) == 0){
					UnlockLabel.gameObject.SetActive(true);
					buyTextLabel.gameObject.SetActive(false);
					koukaLabel.gameObject.SetActive(false);
					if(GlobalParam.langage == 0){
						UnlockLabel.text = "習得する";
					} else {
						UnlockLabel.text = "Learn skill";
					}
			
				} else {
				
					UnlockLabel.gameObject.SetActive(false);
					buyTextLabel.gameObject.SetActive(true);
					koukaLabel.gameObject.SetActive(true);

					buyTextLabel.text = BuyTextBuild();
					koukaLabel.text = KoukaTextBuild();
				
				}
				needGoldLabel.text = GlobalParam.NumChangeString(needGold);
			
			}


			break;

		case 2:

			string[] textLists = new string[4];

			if(GlobalParam.langage == 0){
				textLists[0] = "転生";
				textLists[1] = "転生";
				textLists[2] = "様々なメリットを引き継いだ状態で最初から冒険を始めます";
				textLists[3] = "レベル" + GlobalParam.preStageLevel + "以上でアンロック";
			} else {
				textLists[0] = "Prestige";
				textLists[1] = "Prestige";
				textLists[2] = "You start the adventure again from the beginning but with various transferred benefits";
				textLists[3] = "Unlock\nLv. " + GlobalParam.preStageLevel;
			}

			// Prestige unlocks once the displayed level reaches preStageLevel.
			if(GlobalParam.preStageLevel > PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1){
				doButton.enabled = false; 
				doButton.defaultColor = unitDetealWindow.setting.ButtonDisEnableColor;
				UnlockLabel.text = textLists[3];
			} else {
				doButton.enabled = true;
				doButton.defaultColor = unitDetealWindow.setting.ButtonEnableColor;
				UnlockLabel.text = textLists[1];
			}

			// NeedGold has no prestige case, so its price is 0; DoButton's gold check passes for
			// any non-negative gold and nothing is charged.
			needGoldLabel.text = "-";
			UnlockLabel.gameObject.SetActive(true);
			buyTextLabel.gameObject.SetActive(false);
			koukaLabel.gameObject.SetActive(false);

			skillNameLabel.text = textLists[0];

			textLabel.text = textLists[2];

			break;

		}


	}

	string SkillTextBuild(){
		//　まず最初に倍率を算出する
		float bunas = 0;
		string text = string.Empty;

		switch(plateType){
		case 0:
			break;
		case 1:		
			// Multiplier in hundredths: column 3 as base, plus column 4 per level after the first;
			// base 200, step 50 and level 3 give 300, shown as 3 for ID 0.
			bunas = SkillData.SkillDatas[ID,3];

			if(PlayerPrefs.HasKey("Abirty"+ID) ){
				if(ID == 1){
					// ID 1 grows by powers of 1.65 instead: level 3 adds 1.65² = 2.7225 times
					// column 4.
					bunas += Mathf.Pow(1.65f, (PlayerPrefs.GetInt("Abirty" + ID) - 1)) * SkillData.SkillDatas[ID, 4];
				} else {
					bunas += (PlayerPrefs.GetInt("Abirty" + ID) - 1) * SkillData.SkillDatas[ID, 4];
				}
			}
			if(GlobalParam.langage == 0){
				// ID 2 has no case in either language, so its text stays empty.
				switch(ID){
				case 0:
					text = "15タップ毎に[ffee88]" + (bunas/100) + "倍[-]のダメージを与える回転斬りを繰り出す[ffcc00][剣技][-]";
					break;
				case 1:
					text = "炎を呼び出し[ffee88]" +  (int)(bunas/100) + "倍[-]のダメージを与える[00ccff][魔法][-]";
					break;
				case 3:
					// IDs 3 and 5 print 1 + bunas/100 as a damage factor; IDs 7 and 8 print bunas
					// as a percent.
					text = (30 * (1 + GlobalParam.abirtyBunas[33] / 100)) + "秒間、与えるダメージが[ffee88]" + (1 + bunas/100) + "倍[-]になる[00ccff][魔法][-]";
					break;
				case 4:
					text = (30 * (1 + GlobalParam.abirtyBunas[33] / 100)) + "秒間、攻撃するたびに[ffee88]" + (bunas/100) + "倍[-]のゴールドを獲得する[00ccff][魔法][-]";
					break;
				case 5:
					text = (60 * (1 + GlobalParam.abirtyBunas[33] / 100)) + "秒間、ミニドラゴンの攻撃速度が上がり、ダメージが[ffee88]" + (1 + bunas/100) + "倍[-]になる[00ccff][魔法][-]";
					break;
				case 6:
					text = "40タップ毎に[ffee88]" + (bunas/100) + "倍[-]のダメージを与える雷撃を繰り出す[ffcc00][剣技][-]";
					break;

				case 7:
					text = "カウンター成功時に次の剣技発動までに必要タップな数が[ffee88]" + bunas + "%[-]減る";
					break;
				case 8:
					text = "カウンターが成功する度に与えるダメージが[ffee88]" + bunas + "%[-]増える";
					break;
				}
			} else {
				switch(ID){
				case 0:
					text = "Perform a whirlslash attack that inflicts [ffee88]" + (bunas / 100f) + "[-] times ATK damage every 15 taps.[ffcc00][Sword Skill][-]";
					break;
				case 1:
					text = "Summon fire that inflicts [ffee88]" + (int)(bunas /100f) + "[-] times ATK damage.[00ccff][Magic][-]";
					break;
				case 3:
					text = "Inflict [ffee88]x" + (1 + bunas/100f) + "[-] damage for " + (30 * (1 + GlobalParam.abirtyBunas[33] / 100)) + " seconds.[00ccff][Magic][-]";
					break;
				case 4:
					text = "Get [ffee88]x" + (bunas/100f) + "[-] gold with each attack for " + (30 * (1 + GlobalParam.abirtyBunas[33] / 100)) + " seconds.[00ccff][Magic][-]";
					break;
				case 5:
					text = "For " + (60 * (1 + GlobalParam.abirtyBunas[33] / 100)) + " seconds, Mini Dragon's attack speed increases and [ffee88]x" + (1 + bunas/100f) + "[-] damage.[00ccff][Magic][-]";
					break;
				case 6:
					text = "Launch a lightning attack that inflicts [ffee88]" + (bunas / 100f) + "[-] times ATK damage every 40 taps.[ffcc00][Sword Skill][-]";
					break;

				case 7:
					text = "If a counterattack is successful, the number of taps required to unlock the next skill goes down by [ffee88]" + bunas + "%[-]";
					break;
				case 8:
					text = "Every successful counterattack increases the damage inflicted by [ffee88]" + bunas + "%[-]";
					break;
				}
			}
			break;
		}
		return text;
	}

	string BuyTextBuild(){
		string text = string.Empty;
		switch(plateType){
		case 0:
			if(GlobalParam.langage == 0){
				text = "レベルアップ x" + buyCount;
			} else {
				text = "Level Up x" + buyCount;
			}

			break;
		case 1:		
			if(GlobalParam.langage == 0){
				// Skill plates read Mastered once CheckMaster holds, otherwise Upgrade.
				if(CheckMaster()){
					text = "マスター";
				} else {
					text = "アップグレード";
				}
			} else {
				if(CheckMaster()){
					text = "Mastered";
				} else {
					text = "Upgrade";
				}
			}
			break;
		}
		return text;
	}

	string KoukaTextBuild(){
		string text = string.Empty;
		switch(plateType){
		case 0:
			// ATK at the level reached after buyCount purchases, minus ATK now, both from
			// GetState.GetPlayerATK.
			double atkGain = GetState.GetPlayerATK(PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + buyCount, true) - GetState.GetPlayerATK(PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex), true);
			if(GlobalParam.langage == 0){
				text = "攻撃力 +" + GlobalParam.NumChangeString(atkGain);
			} else {
				text = "ATK +" + GlobalParam.NumChangeString(atkGain);
			}
			break;
		case 1:		

			// Column 4 is the per-level gain, shown in hundredths as a multiplier, except for IDs
			// 7 and 8, which show it as a percent.
			float kouka = SkillData.SkillDatas[ID, 4];
			if(GlobalParam.langage == 0){
				switch(ID){
				case 0:
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;
				case 1:
					// Gap between consecutive 1.65-power terms, truncated: level 2 with column 4
					// at 100 gives 272.25 - 165 = 107, shown as +1.07.
					kouka = (int)( Mathf.Pow(1.65f, PlayerPrefs.GetInt("Abirty" + ID)) * SkillData.SkillDatas[ID, 4] - Mathf.Pow(1.65f, (PlayerPrefs.GetInt("Abirty" + ID) - 1)) * SkillData.SkillDatas[ID, 4]);
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;
				case 3:
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;
				case 4:
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;
				case 5:
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;
				case 6:
					kouka /= 100;
					text = "+" + kouka + "倍";
					break;

				case 7:
					text = "+" + kouka + "%";
					break;
				case 8:
					text = "+" + kouka + "%";
					break;
				}
			} else {
				switch(ID){
				case 0:
					kouka /= 100;
					text = "+" + kouka;
					break;
				case 1:
					kouka = (int)(Mathf.Pow(1.65f, PlayerPrefs.GetInt("Abirty" + ID)) * SkillData.SkillDatas[ID, 4] - Mathf.Pow(1.65f, (PlayerPrefs.GetInt("Abirty" + ID) - 1)) * SkillData.SkillDatas[ID, 4]);
					kouka /= 100;
					text = "+" + kouka;
					break;
				case 3:
					kouka /= 100;
					text = "+" + kouka;
					break;
				case 4:
					kouka /= 100;
					text = "+" + kouka;
					break;
				case 5:
					kouka /= 100;
					text = "+" + kouka;
					break;
				case 6:
					kouka /= 100;
					text = "+" + kouka;
					break;

				case 7:
					text = "+" + kouka + "%";
					break;
				case 8:
					text = "+" + kouka + "%";
					break;
				}
			}
			break;
		}
		return text;
	}



	double NeedGold(){
		
		double cost = 0;
		switch(plateType){
		case 0:
			int	level = PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex);
			buyCount = 0;
			double sumNeedGold = 0;

			// Without gold for even one level, the price and count fall back to a single level.
			cost = GetLevelUpGold(level, 1);

			// Buys as many consecutive levels as gold covers, up to playerLevelUpTime: with costs
			// 25, 30, 40 and 60 gold, the sums run 25, 55, then 95 breaks, giving buyCount 2 and
			// cost 55.
			for(int i = 0; i < GlobalParam.playerLevelUpTime; i++){
				sumNeedGold += GetLevelUpGold(level, i + 1);
				if(GlobalParam.haveGold >= sumNeedGold){
					buyCount = i + 1;
					cost = sumNeedGold;
				} else {
					break;
				}
			}

			break;
		case 1:		
			
			// First purchase: ID 0 costs 50, ID 8 costs 1000, and any other ID costs half of
			// column 1.
			if(!PlayerPrefs.HasKey("Abirty"+ID)){
				if(ID == 0){
					cost =  50;
				} else if(ID == 8){
					cost =  1000;
				} else {
					cost = SkillData.SkillDatas[ID, 1] / 2;
				}
			} else {
				// Level L costs column1 × column2 × L × (9 + L)^(L - 1): L 1 is column1 × column2,
				// and L 2 is 22 times that.
				cost = SkillData.SkillDatas[ID,1] * SkillData.SkillDatas[ID,2]
					* (PlayerPrefs.GetInt("Abirty"+ID)) 
						* Mathf.Pow((10 + PlayerPrefs.GetInt("Abirty"+ID) - 1), (PlayerPrefs.GetInt("Abirty"+ID) - 1));
			}
			break;
		}

		// Only the level-up case resets buyCount; otherwise only 0 becomes 1.
		if(buyCount == 0) buyCount = 1;

		return cost;
	}

	double GetLevelUpGold(int level, int buyCount){

		// The parameter hides the buyCount field: this prices the single level that reaches level
		// + buyCount.
		int goal = level + buyCount;

		double result = unitDetealWindow.setting.Floor(unitDetealWindow.setting.Floor( unitDetealWindow.setting.Pow(goal, 3f) / 90d + goal ));
		// Percent discount from EXPENCESAVE: a price of 330 with 10 becomes 297.
		result -= result * GlobalParam.abirtyBunas[(int)Abirty.EXPENCESAVE] / 100;

		return result;
	}

	public void DoButton(){
		if(!GlobalParam.WindowOpenFlg2){
			// Checks the cached needGold, not a freshly computed price.
			if(GlobalParam.haveGold >= needGold){
				
				if(plateType != 2){
					GlobalParam.haveGold -= needGold;
					PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
				}
				switch(plateType){
				case 0:// ステータス系
			
					unitDetealWindow.setting.soundController.SoundPlay(5);

					PlayerPrefs.SetInt("unitLevel"+GlobalParam.playerDataIndex, PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + buyCount);

					//　クエストのカウントに値を足す
					long progress = long.Parse(PlayerPrefs.GetString("GiftMissonProgress4"));
					// The mission counter is stored as text and parsed with long.Parse, which
					// throws if it is not a number; it grows by the number of levels bought.
					PlayerPrefs.SetString ("GiftMissonProgress4", (progress + buyCount).ToString());

					unitDetealWindow.setting.playerControoler.GetPlayerLevelUpStats();

					unitDetealWindow.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold);
					unitDetealWindow.InstanceSkillList();

					unitDetealWindow.ShowUnitDetealWindow();
					unitDetealWindow.levelLabel.GetComponent<TweenScale>().PlayForward();
					// The displayed level is the stored level plus one.
					unitDetealWindow.levelLabel.text = (PlayerPrefs.GetInt("unitLevel"+GlobalParam.playerDataIndex) + 1).ToString();

					// レベルアップチュートリアル
					if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 2){
						unitDetealWindow.setting.tyutorealControoler.tyutorealHand[3].SetActive(false);
					}

					break;
				case 1:

					unitDetealWindow.setting.soundController.SoundPlay(6);

					// A first purchase turns an absent key into level 1.
					PlayerPrefs.SetInt("Abirty"+ID, PlayerPrefs.GetInt("Abirty"+ID) + 1);
					unitDetealWindow.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold );
					unitDetealWindow.InstanceSkillList();

					if(ID == 1 || ID == 3 || ID == 4 || ID == 5){
						// Magic skills 1, 3, 4 and 5 map to MagicDatas row ID - 1; each upgrade
						// raises current and max MP by 1.2 times column 1, truncated.
						GlobalParam.nowMP += (int)(SkillData.MagicDatas[ID - 1, 1] * 1.2f);
						GlobalParam.MaxMP += (int)(SkillData.MagicDatas[ID - 1, 1] * 1.2f);


						// 魔法入手Tutoreal
						if(PlayerPrefs.GetInt("TrainingTyutorealFlg7") == 0){
							unitDetealWindow.setting.tyutorealControoler.CallShowText(7);
						}

						unitDetealWindow.setting.magicControoler.ShowMPBar();
					}


					break;

				case 2:
					// Prestige plates only open the prestige window; nothing is charged or saved
					// here.
					unitDetealWindow.setting.gameControoler.OpenPrestageWindow();
					break;
				}

			}
		}
	}

	bool CheckMaster(){
		bool master = false;
		if(ID == 0 || ID == 6){
			// IDs 0 and 6 have their cap raised by abirtyBunas[40]: a cap of 10 with a bonus of 5
			// masters at level 15.
			if(SkillData.SkillDatas[ID, 5] + GlobalParam.abirtyBunas[40] <= PlayerPrefs.GetInt("Abirty" + ID)){
				master = true;
			}
		} else {
			if(SkillData.SkillDatas[ID, 5] <= PlayerPrefs.GetInt("Abirty" + ID)){
				master = true;
			}
		}
		return master;
	}
}
