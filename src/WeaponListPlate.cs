/*
 * Fills and runs one row of the weapon window's list. With plateType 0 the row levels up the
 * current weapon's attack, or evolves it to the next weapon once its level cap is reached. With
 * plateType 1 the row is one ability, whose row in ItemData.WeaponSkillDatas is ID. InstancePlate
 * gets the cost from NeedGold, builds texts with SkillTextBuild, BuyTextBuild and KoukaTextBuild,
 * and enables the button when GlobalParam.haveGem covers the cost. DoButton spends the cost stored
 * by the last InstancePlate, writes progress to PlayerPrefs and asks the parent WeaponWindow to
 * refresh every row.
 */
using UnityEngine;

/// <summary>
/// 武器ウィンドウのリスト要素
/// </summary>
public class WeaponListPlate : MonoBehaviour
{

    public UILabel skillNameLabel;		//スキル名
    public UILabel textLabel;			//スキルの効果（テキスト）
    public UILabel needGoldLabel;		//必要ジェム
    public UILabel buyTextLabel;		//レベルアップ 1
    public UILabel koukaLabel;			//スキルの効果（数値）
    public UILabel UnlockLabel;			//アンロック

    public UISprite icon;			//アイコン

    public WeaponWindow weaponWindow;	//親

    /// <summary>
    /// Row index into ItemData.WeaponSkillDatas, also appended to the WeaponAbirty and MasterAbirty
    /// PlayerPrefs keys; it is read only when plateType is 1.
    /// </summary>
    public int ID;			//特性のID
    /// <summary>
    /// 0 is the attack row and 1 an ability row; other values match no case in any switch here.
    /// </summary>
    public int plateType;		//攻撃スキルか特性か

    /// <summary>
    /// Cached by InstancePlate and spent by DoButton, so a press charges the amount computed at the
    /// last refresh. At the level cap, InstancePlate overwrites it with the evolution cost.
    /// </summary>
    private double needGold;	//必要ジェム
    public UIButton doButton;	//更新ボタン

    /// <summary>
    /// Levels bought by one press of the attack row; NeedGold sets it and raises 0 to 1.
    /// </summary>
    public int buyCount;		//レベルアップ回数


    //必要なSkill情報を入手、表示
    public void InstancePlate()
    {
        // NeedGold must run first, because it also sets buyCount, which BuyTextBuild puts on the
        // button label.
        needGold = NeedGold();

        string[] texts = new string[4];

        //攻撃スキルタイプ
        switch (plateType)
        {
            case 0:

                if (GlobalParam.langage == 0)
                {
                    texts[0] = "レベルアップ ";
                    // For plateType 0, SkillTextBuild returns a plain number as text, so it is
                    // parsed back here to be formatted by NumChangeString.
                    texts[1] = "攻撃力 [ffee88]+" + GlobalParam.NumChangeString(double.Parse(SkillTextBuild())) + "%[-]";
                    texts[2] = "進化\n+";
                    texts[3] = "進化\n+";
                }
                else
                {
                    texts[0] = "Level Up  ";
                    texts[1] = "ATK [ffee88]+" + GlobalParam.NumChangeString(double.Parse(SkillTextBuild())) + "%[-]";
                    texts[2] = "Evolution\n+";
                    texts[3] = "Evolution\n+";
                }

                // Column 4 of the weapon row is the level cap, with -1 meaning no cap. The stored
                // level is zero-based, hence the +1. Example: cap 50 and stored level 48 give 50 >
                // 49, so the row still levels up; at stored level 49 it switches to the evolution
                // branch.
                if (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] > PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1 || ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] == -1)
                {   //最大レベルに達していない場合
                    UnlockLabel.gameObject.SetActive(false);
                    buyTextLabel.gameObject.SetActive(true);
                    koukaLabel.gameObject.SetActive(true);
                    skillNameLabel.text = texts[0] + "Lv." + (PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1);
                    buyTextLabel.text = BuyTextBuild();
                    koukaLabel.text = KoukaTextBuild();
                    needGoldLabel.text = GlobalParam.NumChangeString(needGold);
                }
                else //最大レベルに達している場合
                {   //次の武器建てUnlock
                    UnlockLabel.gameObject.SetActive(true);
                    buyTextLabel.gameObject.SetActive(false);
                    koukaLabel.gameObject.SetActive(false);

                    UnlockLabel.text = texts[2];
                    // At the cap the price becomes column 7 of the weapon row, replacing
                    // NeedGold's level-up total; DoButton spends this value for the evolution.
                    needGold = ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 7];
                    double attackTotal = double.Parse(SkillTextBuild());
                    // Shows how far the next weapon's base attack (column 2 of the following row)
                    // exceeds the current total. Example: a next base of 300 against a current
                    // total of 145 shows +155%.
                    UnlockLabel.text += (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum") + 1, 2] - attackTotal) + "%";
                }

                //ジェムが足りているかチェック
                if (GlobalParam.haveGem >= needGold)
                {   //ジェム足りている場合ボタンを有効化
                    this.doButton.enabled = true;
                    doButton.defaultColor = weaponWindow.setting.ButtonEnableColor;
                }
                else
                {   //ジェム足りていない場合ボタンを無効化
                    this.doButton.enabled = false;
                    doButton.defaultColor = weaponWindow.setting.ButtonDisEnableColor;
                }

                textLabel.text = texts[1];
                // Written again after both branches, so the evolution cost set above also reaches
                // the label.
                needGoldLabel.text = GlobalParam.NumChangeString(needGold);
                break;

            case 1:

                // The icon sprite is picked by the ability's type in column 3.
                icon.spriteName = "abrity_" + ItemData.WeaponSkillDatas[ID, 3];

                //ジェムが足りているかチェック
                if (GlobalParam.haveGem >= needGold)
                {   //ジェム足りている場合ボタンを有効化
                    this.doButton.enabled = true;
                    doButton.defaultColor = weaponWindow.setting.ButtonEnableColor;
                }
                else
                {   //ジェム足りていない場合ボタンを無効化
                    this.doButton.enabled = false;
                    doButton.defaultColor = weaponWindow.setting.ButtonDisEnableColor;
                }

                //必要武器Lvに達してない
                if (ItemData.WeaponSkillDatas[ID, 0] > PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1 && ItemData.WeaponSkillDatas[ID, 7] >= PlayerPrefs.GetInt("WeponNum") || ItemData.WeaponSkillDatas[ID, 8] == PlayerPrefs.GetInt("WeaponAbirty" + ID))
                {
                    this.doButton.enabled = false;
                    doButton.defaultColor = weaponWindow.setting.ButtonDisEnableColor;
                }

                if (GlobalParam.langage == 0)
                {
                    skillNameLabel.text = ItemData.WeaponSkillNameJP[ID];
                }
                else
                {
                    skillNameLabel.text = ItemData.WeaponSkillNameEN[ID];
                }
                // For abilities SkillTextBuild already returns display text, so it goes straight
                // to the label.
                textLabel.text = SkillTextBuild();

                //ただいまのスキルレベルがMAXレベルになっている場合
                if (ItemData.WeaponSkillDatas[ID, 8] == PlayerPrefs.GetInt("WeaponAbirty" + ID))
                {
                    needGoldLabel.text = "-";

                    UnlockLabel.gameObject.SetActive(true);
                    buyTextLabel.gameObject.SetActive(false);
                    koukaLabel.gameObject.SetActive(false);

                    if (GlobalParam.langage == 0)
                    {
                        UnlockLabel.text = "マスター";
                    }
                    else
                    {
                        UnlockLabel.text = "Mastered";
                    }

                    skillNameLabel.text += " Lv." + PlayerPrefs.GetInt("WeaponAbirty" + ID);

					//初めてマスターした能力かを判定
					if (!PlayerPrefs.HasKey("MasterAbirty" + ID))
					{
						PlayerPrefs.SetInt("MasterAbirty" + ID, 1);
					
						//マスター能力数を記録
						PlayerPrefs.SetInt("MasterCount" + PlayerPrefs.GetInt("WeponNum"), PlayerPrefs.GetInt("MasterCount" + PlayerPrefs.GetInt("WeponNum")) + 1);
						
					}
                }
                else
                {
                    //レベルを達していなければ
                    if (ItemData.WeaponSkillDatas[ID, 0] > PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1 && ItemData.WeaponSkillDatas[ID, 7] >= PlayerPrefs.GetInt("WeponNum"))
                    {
                        UnlockLabel.gameObject.SetActive(true);
                        buyTextLabel.gameObject.SetActive(false);
                        koukaLabel.gameObject.SetActive(false);

                        if (GlobalParam.langage == 0)
                        {
                            UnlockLabel.text = "Lv" + ItemData.WeaponSkillDatas[ID, 0] + "で\nアンロック";
                        }
                        else
                        {
                            UnlockLabel.text = "Unlock\nLv. " + ItemData.WeaponSkillDatas[ID, 0];
                        }
                    }
                    //前に能力まだ取らない
                    else if (!PlayerPrefs.HasKey("WeaponAbirty" + ID) && PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]) == 0)
                    {
                        UnlockLabel.gameObject.SetActive(true);
                        buyTextLabel.gameObject.SetActive(false);
                        koukaLabel.gameObject.SetActive(false);

                        if (GlobalParam.langage == 0)
                        {
                            UnlockLabel.text = "アンロック";
                        }
                        else
                        {
                            UnlockLabel.text = "Unlock";
                        }
                    }
                    else
                    {
                        UnlockLabel.gameObject.SetActive(false);
                        buyTextLabel.gameObject.SetActive(true);
                        koukaLabel.gameObject.SetActive(true);
                        buyTextLabel.text = BuyTextBuild();

                        // The effect line stays blank until the ability has a level or its type
                        // has a carried-over bonus; this is the same test BuyTextBuild uses for
                        // Learn versus Upgrade.
                        if (PlayerPrefs.GetInt("WeaponAbirty" + ID) == 0 && PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]) == 0)
                        {
                            koukaLabel.text = string.Empty;
                        }
                        else
                        {
                            koukaLabel.text = KoukaTextBuild();
                            if (PlayerPrefs.GetInt("WeaponAbirty" + ID) != 0)
                            {
                                skillNameLabel.text += " Lv." + PlayerPrefs.GetInt("WeaponAbirty" + ID);
                            }
                        }
                    }
                    needGoldLabel.text = GlobalParam.NumChangeString(needGold);
                }

                break;
        }


    }


    /// <summary>
    /// 能力テキスト作成
    /// </summary>
    string SkillTextBuild()
    {
        double skillValue = 0;
        string text = string.Empty;

        switch (plateType)
        {
            case 0:

                // The growth of each level's gain rises by 5 with each weapon number: weapon 1
                // gives 5 and weapon 3 gives 15. Max keeps weapon 0 at 5 instead of 0.
                float riseStep = Mathf.Max(5, 5 + (PlayerPrefs.GetInt("WeponNum") - 1) * 5);
                // Arithmetic series: base + (2*a + riseStep*(L-1))/2*L, where a is column 3. Example:
                // base 100, a 10, riseStep 5, L 3 gives 100 + (20+10)/2*3 = 145.
                text = (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 2] + (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 3] + ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 3] + riseStep * (PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) - 1)) / 2 * PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex)).ToString();
                break;

            case 1:

                // After a type has been evolved, the value starts from the bonus carried over in
                // MasterAbrtyiNum, and each owned level adds column 5. Otherwise level 1 is worth
                // column 4 and each further level adds column 5. Example: base 10, step 2 and
                // level 3 give 10 + 2*2 = 14. A carried 18 at level 2 gives 18 + 2*2 = 22.
                if (PlayerPrefs.HasKey("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]))
                { //進化済み
                    skillValue = PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]);
                    if (PlayerPrefs.HasKey("WeaponAbirty" + ID))
                    {
                        skillValue += ItemData.WeaponSkillDatas[ID, 5] * PlayerPrefs.GetInt("WeaponAbirty" + ID);
                    }
                }
                else
                {
                    skillValue = ItemData.WeaponSkillDatas[ID, 4];
                    if (PlayerPrefs.HasKey("WeaponAbirty" + ID))
                    {
                        skillValue += ItemData.WeaponSkillDatas[ID, 5] * (PlayerPrefs.GetInt("WeaponAbirty" + ID) - 1);
                    }
                }
                text = AbirtyText.BuildAbirtyText((int)ItemData.WeaponSkillDatas[ID, 3], skillValue);
                break;
        }
        return text;
    }

    /// <summary>
    /// ボタンラベルのテキスト作成
    /// </summary>
    string BuyTextBuild()
    {
        string text = string.Empty;
        switch (plateType)
        {
            case 0:

                if (GlobalParam.langage == 0)
                {
                    // buyCount comes from the last NeedGold call, so the label matches the batch
                    // that DoButton will apply.
                    text = "レベルアップ x" + buyCount;
                }
                else
                {
                    text = "Level Up x" + buyCount;
                }
                break;

            case 1:
                if (GlobalParam.langage == 0)
                {
                    // Learn is shown when the ability has no level and its type has no
                    // carried-over bonus; otherwise Upgrade is shown.
                    if (PlayerPrefs.GetInt("WeaponAbirty" + ID) == 0 && PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]) == 0)
                    {
                        text = "習得する";
                    }
                    else
                    {
                        text = "アップグレード";
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("WeaponAbirty" + ID) == 0 && PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[ID, 3]) == 0)
                    {
                        text = "Learn skill";
                    }
                    else
                    {
                        text = "Upgrade";
                    }
                }
                break;

        }
        return text;
    }

    /// <summary>
    /// スキルの効果テキスト作成
    /// </summary>
    string KoukaTextBuild()
    {
        float increment = 0;
        string text = string.Empty;

        switch (plateType)
        {
            case 0:

                float riseStep = Mathf.Max(5, 5 + (PlayerPrefs.GetInt("WeponNum") - 1) * 5);
                // This is the gain for the next level: a + riseStep*L, e.g. a 10, riseStep 5, L 3 gives +25%.
                increment = ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 3] + riseStep * PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex);
                text = "+" + increment + "%";
                break;

            case 1:
                // For abilities the shown gain is the per-level step in column 5, scaled by type
                // below.
                increment = ItemData.WeaponSkillDatas[ID, 5];
                switch (ItemData.WeaponSkillDatas[ID, 3])
                {
                    case 5:
                    case 6:
                        // Types 5, 6 and 7 store their values multiplied by 100, and type 12 by 10,
                        // so they are divided back for display.
                        text = "+" + increment / 100f + "%";
                        break;
                    case 7:
                        text = "+" + increment / 100f + "%";
                        break;
                    case 12:
                        text = "+" + increment / 10f + "%";
                        break;
                    default:
                        text = "+" + increment + "%";
                        break;
                }

                break;
        }
        return text;
    }

    /// <summary>
    /// 必要ジェム算出
    /// </summary>
    double NeedGold()
    {
        double cost = 0;

        switch (plateType)
        {
            case 0:	//攻撃力

                // The stored level is zero-based, so the first level bought in the loop is
                // level+1.
                int level = PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex);
                buyCount = 0;
                double affordableCost = 0;


                // Tries up to weponLevelUpTime levels, the count BuyCountButton cycles through 1,
                // 10 and 100. Each level adds column 0 + column 1 * level. Example: column 0 =
                // 100, column 1 = 10, stored level 4 and 260 gems. Level 5 costs 150, which is
                // affordable. Level 6 raises the total to 310, which is not, so the result is cost
                // 150 with buyCount 1.
                for (int j = 0; j < GlobalParam.weponLevelUpTime; j++)
                {
                    long idou = level + buyCount + 1;

                    // Stops at the level cap, so a batch near the cap charges only the levels left
                    // below it. If the next level is already the cap, cost stays 0 and
                    // InstancePlate replaces it with the evolution price.
                    if (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] > idou || ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] == -1)
                    {
                        // Each level's cost is truncated to int before it is added to the running
                        // total.
                        cost += (int)(ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 0] + ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 1] * idou);
                        if (GlobalParam.haveGem >= cost)
                        {
                            buyCount++;
                            affordableCost = cost;
                            continue;
                        }
                        else
                        {
                            if (buyCount > 0)
                            {
                                // When gems run out partway, the total goes back to the last
                                // affordable sum. If not even one level is affordable, cost keeps the
                                // first level's cost so the button shows what is needed.
                                cost = affordableCost;
                            }
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                break;


            case 1: //固有能力

                if (!PlayerPrefs.HasKey("WeaponAbirty" + ID))
                {
                    // The first purchase costs column 1, and each owned level adds column 2.
                    // Example: base 100, step 50 and level 2 cost 100 + 50*2 = 200.
                    cost = (int)(ItemData.WeaponSkillDatas[ID, 1]);
                }
                else
                {
                    cost = (int)(ItemData.WeaponSkillDatas[ID, 1] + (ItemData.WeaponSkillDatas[ID, 2] * PlayerPrefs.GetInt("WeaponAbirty" + ID)));
                }
                break;
        }


        // A result of zero levels still reports 1, so the label reads x1 and an affordable press
        // adds one level.
        if (buyCount == 0)
        {
            buyCount = 1;
        }

        return cost;
    }

    /// <summary>
    /// 更新ボタン
    /// </summary>
    public void DoButton()
    {

        // WindowOpenFlg2 blocks presses while an evolution or the notice window is pending. It is
        // set below, and WeaponWindow.WeaponChange clears it after an evolution.
        if (!GlobalParam.WindowOpenFlg2 && GlobalParam.haveGem >= needGold)
        {
            switch (plateType)
            {
                case 0:	//攻撃力

                    //次のレベルの攻撃力
                    if (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] > PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1 || ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 4] == -1)
                    {
                        GlobalParam.haveGem -= needGold;
                        PlayerPrefs.SetString("HaveGem", GlobalParam.haveGem.ToString());

                        // Adds the whole batch from NeedGold. The gift mission counter is stored
                        // as a string and parsed as long, so its key must already hold a number.
                        PlayerPrefs.SetInt("WeapnLevel" + GlobalParam.playerDataIndex, PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + buyCount);
						long progress = long.Parse(PlayerPrefs.GetString("GiftMissonProgress6"));
						PlayerPrefs.SetString("GiftMissonProgress6", (progress + buyCount).ToString());

                        weaponWindow.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGem);

                        // Refreshing reruns InstancePlate on every row, this one included, which
                        // recomputes needGold and buyCount for the next press.
                        weaponWindow.ReflashListPlate();
                        weaponWindow.levelLabel.GetComponent<TweenScale>().PlayForward();
                        weaponWindow.levelLabel.text = (PlayerPrefs.GetInt("WeapnLevel" + GlobalParam.playerDataIndex) + 1).ToString();
                        weaponWindow.setting.soundController.SoundPlay(5);

                        //チュート完了判定
                        if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 1)
                        {
                            weaponWindow.setting.tyutorealControoler.tyutorealHand[7].SetActive(false);
                            PlayerPrefs.SetInt("TrainingTyutorealFlg4", 2);
                        }
                    }
                    //最大にレベルに達してる場合
                    else
                    {
                        //進化可能チェック
                        if (CheckNextWeapon())
                        {
                            GlobalParam.haveGem -= needGold;
                            PlayerPrefs.SetString("HaveGem", GlobalParam.haveGem.ToString());


                            // Must run before WeponNum is incremented, since it selects abilities
                            // whose column 7 equals the current weapon. Each one adds its final
                            // value to the per-type MasterAbrtyiNum, which later weapons read as a
                            // carried-over bonus. Example: base 10, step 2 and level 5 add 10 +
                            // 2*4 = 18.
                            for (int i = 0; i < ItemData.WeaponSkillDatas.GetLength(0); i++)
                            {
                                if (ItemData.WeaponSkillDatas[i, 7] == PlayerPrefs.GetInt("WeponNum"))
                                {
                                    int masterValue = (int)(ItemData.WeaponSkillDatas[i, 4] + ItemData.WeaponSkillDatas[i, 5] * (PlayerPrefs.GetInt("WeaponAbirty" + i) - 1));
                                    PlayerPrefs.SetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[i, 3], PlayerPrefs.GetInt("MasterAbrtyiNum" + ItemData.WeaponSkillDatas[i, 3]) + masterValue);
                                }
                            }


                            //武器を剥がす
                            weaponWindow.setting.gameControoler.weaponObj.SetActive(false);

                            //フラッシエフェクト
                            weaponWindow.setting.flashEff.gameObject.SetActive(true);
                            weaponWindow.setting.flashEff.GetComponent<TweenAlpha>().ResetToBeginning();
                            weaponWindow.setting.flashEff.GetComponent<TweenAlpha>().PlayForward();

                            //武器変更，装備武器ナンバー更新
                            PlayerPrefs.SetInt("WeponNum", PlayerPrefs.GetInt("WeponNum") + 1);
                            PlayerPrefs.SetInt("QuipedArmer6_" + GlobalParam.playerDataIndex, PlayerPrefs.GetInt("WeponNum"));
                            PlayerPrefs.DeleteKey("WeapnLevel" + GlobalParam.playerDataIndex);

                            //進化したことを記録
                            PlayerPrefs.SetInt("GiftMissonProgress10", PlayerPrefs.GetInt("GiftMissonProgress10") + 1);

                            GlobalParam.WindowOpenFlg2 = true;
                            // The swap of model and list waits 1.5 seconds, behind the flash
                            // effect, by invoking WeaponChange on this plate.
                            Invoke("WeaponChange", 1.5f);
                            weaponWindow.setting.soundController.SoundPlay(36);
                        }
                        //最大武器に達してる場合
                        else
                        {
                            // Reached when the mastered count does not equal column 5. Nothing is
                            // spent: the model is hidden and text 1 is shown on the arratWindow.
                            weaponWindow.setting.gameControoler.weaponObj.SetActive(false);

                            weaponWindow.setting.arratWindow.ShowText(1);
                            weaponWindow.setting.arratWindow.gameObject.SetActive(true);
                            GlobalParam.WindowOpenFlg2 = true;
                        }
                    }

                    break;

                case 1:

                    GlobalParam.haveGem -= needGold;
                    PlayerPrefs.SetString("HaveGem", GlobalParam.haveGem.ToString());

                    // A missing WeaponAbirty key reads as 0, so the first purchase stores level 1
                    // and later purchases price from that level.
                    PlayerPrefs.SetInt("WeaponAbirty" + ID, PlayerPrefs.GetInt("WeaponAbirty" + ID) + 1);

                    weaponWindow.goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGem);

                    //リストを更新
                    weaponWindow.ReflashListPlate();
                    weaponWindow.setting.soundController.SoundPlay(6);
                    break;
            }
        }
    }

    /// <summary>
    /// Invoke needs a method on this component, so this forwards the call to the parent window.
    /// </summary>
    void WeaponChange()
    {
        //武器変更
        weaponWindow.WeaponChange();
    }

    /// <summary>
    /// 次の武器が進化可能かをチェック
    /// </summary>
    bool CheckNextWeapon()
    {
        bool canEvolve = false;

        //マスター数を満たしている場合
        if (ItemData.WeaponDatas[PlayerPrefs.GetInt("WeponNum"), 5] == PlayerPrefs.GetInt("MasterCount" + PlayerPrefs.GetInt("WeponNum")))
        {
            canEvolve = true;
        }

        return canEvolve;
    }

}
