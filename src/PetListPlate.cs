/*
 * Drives one row in the pet window's list: plateType 0 is the level-up row that buys one or more
 * pet levels with gold, and plateType 1 shows one PetData ability and whether the pet's level has
 * unlocked it. InstancePlate is the entry point; it gets price and buyCount from NeedGold before
 * the text builders read buyCount. Pet level, ability flags, gold and mission progress live in
 * PlayerPrefs, while GlobalParam holds shared gold, the buy-count setting and the counter that
 * staggers unlock announcements. DoButton spends gold and asks PetWindow to redraw every plate.
 */
using UnityEngine;

public class PetListPlate : MonoBehaviour {

	public UILabel skillNameLabel;
	public UILabel textLabel;
	public UILabel needGoldLabel;
	public UILabel buyTextLabel;
	public UILabel koukaLabel;
	public UILabel UnlockLabel;
	public UISprite icon;

	public PetWindow petWindow;

	public GameObject goldObj;
	public int ID;
	public int plateType;

	//値の保持
	private double needGold;

	public UIButton doButton;

    public bool RefleshFlg = false;
    /// <summary>
    /// Number of levels the next purchase buys; after NeedGold runs it is at least 1.
    /// </summary>
    public int buyCount = 0;

	//プレートセット
	public void InstancePlate(){

		//プレート個別セット処理
		needGold = NeedGold ();
		// NeedGold has just set buyCount, which BuyTextBuild and KoukaTextBuild read, so that call
		// must stay before this switch.
		switch(plateType){
		case 0://レベルアップ
            // needGold is the total for buyCount levels, or the single-level price when not even
            // one level is affordable.
            if (GlobalParam.haveGold >= needGold)
            {
				doButton.enabled = true;
                doButton.defaultColor = petWindow.setting.ButtonEnableColor;

            }
            else
            {
				doButton.enabled = false;
                doButton.defaultColor = petWindow.setting.ButtonDisEnableColor;
            }

            if (GlobalParam.langage == 0)
            {
                // The label shows the stored level plus one, the same number PetWindow's level
                // label shows, while the ATK beside it is for the stored level.
                skillNameLabel.text = "レベルアップ Lv." + (PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1);
                textLabel.text = "攻撃力 [ffee88]" + GlobalParam.NumChangeString(GetState.GetPetATK(PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID)));
            }else{
                skillNameLabel.text = "Level Up Lv." + (PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1);
                textLabel.text = "ATK [ffee88]" + GlobalParam.NumChangeString(GetState.GetPetATK(PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID)));
            }

            needGoldLabel.text = GlobalParam.NumChangeString(needGold);
            buyTextLabel.text = BuyTextBuild();
            koukaLabel.text = KoukaTextBuild();

			break;

		case 1://アビリティプレート

			//アビリティ各情報

			icon.spriteName = "abrity_" + PetData.PetSkillDatas [ID, 2];

            UnlockLabel.gameObject.SetActive(true);
            buyTextLabel.gameObject.SetActive(false);
            koukaLabel.gameObject.SetActive(false);
            needGoldLabel.gameObject.SetActive(false);
            goldObj.SetActive(false);
			// Ability plates never take a purchase; the button stays disabled and only its colour
			// tells locked from unlocked.
			doButton.enabled = false;

            // Unlocked once the required level in column 0 is at or below the displayed level,
            // e.g. required 5 with stored level 4 counts as unlocked.
            if (PetData.PetSkillDatas[ID, 0] > PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1) {
                doButton.defaultColor = petWindow.setting.ButtonDisEnableColor;
                if (GlobalParam.langage == 0)
                {
                    UnlockLabel.text = "Lv" + PetData.PetSkillDatas[ID, 0] + "で\nアンロック";
                }else{
                    UnlockLabel.text = "Unlock\nLv. " + PetData.PetSkillDatas[ID, 0];
                }
            } else {
                doButton.defaultColor = petWindow.setting.ButtonEnableColor;
                if (GlobalParam.langage == 0)
                {
                    UnlockLabel.text ="アンロック済み";
                }else{
                    UnlockLabel.text ="Unlocked";
                }
            }

            if (GlobalParam.langage == 0)
            {
                skillNameLabel.text = PetData.PetSkillNameJP[ID];
            }else{
                skillNameLabel.text = PetData.PetSkillNameEN[ID];
            }

			needGoldLabel.text = GlobalParam.NumChangeString (needGold);

			textLabel.text = SkillTextBuild ();

			break;
		}
	}

	private string SkillTextBuild(){

		float effect = 0;
		string text = string.Empty;

		switch(plateType){
		case 1:
			effect = PetData.PetSkillDatas [ID, 3];

            text = AbirtyText.BuildAbirtyText((int)PetData.PetSkillDatas[ID, 2], effect);

			//まだ使われていないアビリティならアップグレード効果を入れる、次使用されるまでに１画面内で５回までしか使用されない仕様
            if (PetData.PetSkillDatas[ID, 0] <= PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1 && !PlayerPrefs.HasKey("PetAbirty" + ID))
            {

                // Setting the key first queues the announcement once per ability, even though
                // InstancePlate reruns on every refresh.
                PlayerPrefs.SetInt("PetAbirty" + ID, 1);
                // The delay grows 0.5 s per announcement already queued, so counter values 0, 1
                // and 2 fire at 0, 0.5 and 1.0 s.
                Invoke("InstanceUpGreadLabel", GlobalParam.upGreadLabelInstanceCount * 0.5f);
                GlobalParam.upGreadLabelInstanceCount++;
                // PetWindow then schedules the counter back to 0 after the last queued delay.
                petWindow.SetResetGenerateCount();
            }
			break;

		}

		return text;
	}
	private void InstanceUpGreadLabel(){

		string text;
        if (GlobalParam.langage == 0)
        {
            text = "[ffee88]" + PetData.PetSkillNameJP[ID] + "[-] アンロック";
        }else{
            text = "[ffee88]" + PetData.PetSkillNameEN[ID] + "[-] Unlocked";
        }
		// The announcement is a copy of a template label parented to the window and destroyed
		// after 2 seconds.
		GameObject plate = Instantiate (petWindow.setting.UpGreadLabel) as GameObject;
		plate.transform.parent = petWindow.gameObject.transform;
		plate.GetComponent <UILabel>().text = text;
		plate.transform.localScale = new Vector3 (1, 1, 1);
        plate.SetActive(true);

		Destroy (plate, 2);
		petWindow.setting.soundController.SoundPlay (6);
	}

	private string BuyTextBuild(){
		string text = string.Empty;

		switch(plateType){
		case 0:
            if (GlobalParam.langage == 0)
            {
                text = "レベルアップ x" + buyCount;
            }else{
                text = "Level Up x" + buyCount;
            }
			break;
		}

		return text;
	}

	private string KoukaTextBuild(){
		string text = string.Empty;

		switch(plateType){
		case 0:
			// Gain is ATK at level plus buyCount minus current ATK; with buyCount 10 at stored
			// level 5 this is GetPetATK(15) minus GetPetATK(5).
			double ATK = (GetState.GetPetATK (PlayerPrefs.GetInt ("PetLevel" + GlobalParam.petID) + buyCount) - GetState.GetPetATK (PlayerPrefs.GetInt ("PetLevel" + GlobalParam.petID)));
            if (GlobalParam.langage == 0)
            {
                text = "攻撃力 +" + GlobalParam.NumChangeString(ATK);
            }else{
                text = "ATK +" + GlobalParam.NumChangeString(ATK);
            }
			break;
		}

		return text;
	}

	private double NeedGold(){
		double gold = 0;
		switch (plateType) {
		case 0:
            int currentLevel = PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID);
            // buyCount restarts at 0 so a failed first step leaves it for the fallback below.
            buyCount = 0;
            double totalCost = 0;

            // Single-level price, kept if the loop cannot pay even the first step; EXPENCESAVE is
            // a percentage off, so a raw 20 with 25 gives 20 minus 5 = 15.
            gold = (GetLevelUpGold(currentLevel, 1) - ((GetLevelUpGold(currentLevel, 1) * GlobalParam.abirtyBunas[(int)Abirty.EXPENCESAVE]) / 100.0));
            // Adds discounted prices level by level up to petLevelUpTime and stops at the first
            // total the player cannot pay, so gold and buyCount end at the largest affordable run.
            for (int cnt = 0; cnt < GlobalParam.petLevelUpTime; cnt++)
            {   
                totalCost += (GetLevelUpGold(currentLevel, cnt + 1) - ((GetLevelUpGold(currentLevel, cnt + 1) * GlobalParam.abirtyBunas[(int)Abirty.EXPENCESAVE]) / 100.0));
                if (GlobalParam.haveGold >= totalCost)
                {
                    buyCount = cnt + 1;
                    gold = totalCost;
                }
                else
                {
                    break;
                }
			}

			break;
		case 1:

			gold = PetData.PetSkillDatas [ID, 1];

			break;
		}
        // Keeps buyCount at least 1, so labels never show and DoButton never buys zero levels.
        if (buyCount == 0)
        {
            buyCount = 1;
        }
		return gold;
	}

    /// <summary>
    /// Price of the level reached after buyCount steps from level. For reachedLevel = 10, the value before
    /// Floor is (1000/90 + 10) * 0.8 ≈ 16.9.
    /// </summary>
    private double GetLevelUpGold(int level, int buyCount)
    {
        int reachedLevel = (level + buyCount);
        double gold = petWindow.setting.Floor(((petWindow.setting.Pow(reachedLevel, 3) / 90.0) + reachedLevel) * 0.8);
        return gold;
    }

	public void DoButton(){

        // WindowOpenFlg2 is set while a skill detail window is open, which blocks the purchase.
        if(!GlobalParam.WindowOpenFlg2 && GlobalParam.haveGold >= needGold){

			GlobalParam.haveGold  -= needGold;
			PlayerPrefs.SetString ("HaveGold", GlobalParam.haveGold.ToString ());

			switch(plateType){
			case 0:
				petWindow.setting.soundController.SoundPlay (5);
                // Adds all buyCount levels at once, matching the total needGold already deducted.
                PlayerPrefs.SetInt("PetLevel" + GlobalParam.petID, PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + buyCount);

				//ミッション用
                long progress = long.Parse(PlayerPrefs.GetString("GiftMissonProgress5"));
				// Mission progress is kept as a string and grows by the number of levels bought.
				PlayerPrefs.SetString ("GiftMissonProgress5", (progress + buyCount).ToString ());

                petWindow.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGold);
                // Refreshing recomputes every plate's price and buyCount against the reduced gold
                // before the level label is redrawn below.
                petWindow.ReflashListPlate();

				petWindow.levelLabel.GetComponent <TweenScale>().PlayForward();
				petWindow.levelLabel.text = (PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1).ToString();
			break;
			}
		}
	}
}
