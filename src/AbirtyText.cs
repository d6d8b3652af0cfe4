/*
 * Turns an ability ID and its stored value into one line of display text, in Japanese or English
 * depending on GlobalParam.langage, with the wording chosen by a switch over IDs 0 to 41. The
 * value enters the sentence in one of three ways: through GlobalParam.NumChangeString, which drops
 * the fraction before formatting; divided by 100.0 or 10.0, so the stored number is a finer unit
 * than the one shown; or appended as it stands. Each highlighted number sits between [ffee88] and
 * [-], a color span read by the UI label that later shows the text.
 */
using UnityEngine;

public class AbirtyText : MonoBehaviour {

    /// <summary>
    /// Static and stateless, so it can be called without a component instance; AddEffectWindow
    /// passes index i of GlobalParam.abirtyBunas as ID and that slot's value as koukaNum.
    /// </summary>
    public static string BuildAbirtyText(int ID, double koukaNum)
    {
        // Stays empty for any ID with no case, including negative IDs and IDs of 42 or more, so
        // the caller gets an empty string rather than an error.
        string text = string.Empty;

        //ここで効果を文章を作成する
        if (GlobalParam.langage == 0)
        {
            switch (ID)
            {
                // NumChangeString floors the value first, so 12.9 becomes 12 before the digits are
                // handed to BigNumberUtil.ToBigNumber.
                case 0: text = "攻撃力 [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                // The minus sign comes from the literal, so a stored 20 reads as -20%, and the
                // double is appended in its default string form with any fraction kept.
                case 1: text = "消費魔力 [ffee88]-" + koukaNum + "%[-]"; break;
                case 2: text = "フレアの威力 [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 3: text = "MP最大値 [ffee88]+" + koukaNum + "%[-]"; break;
                case 4: text = "MPチャージ時間 [ffee88]-" + koukaNum + "%[-]"; break;

                // Cases 5 to 10, 13, 21, 30 and 31 store hundredths of a percent: a stored 250 is
                // shown as 2.5%.
                case 5: text = "全獲得ゴールド [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 6: text = "雑魚モンスタードロップゴールド [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 7: text = "ボスモンスタードロップゴールド [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 8: text = "ミミックドロップゴールド [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 9: text = "ミミック出現率 [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 10: text = "[ffee88]" +  koukaNum / 100.0 + "%[-]の確率で獲得ゴールドが[ffee88]10倍[-]になる"; break;

                // Produces the same text as case 0, so these two IDs cannot be told apart by their
                // wording.
                case 11: text = "攻撃力 [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                // Critical damage is stored in tenths of a percent, unlike the hundredths above:
                // 150 divided by 10.0 shows as 15%. Case 37 uses the same scale.
                case 12: text = "クリティカルダメージ [ffee88]+" + koukaNum / 10.0 + "%[-]"; break;
                case 13: text = "クリティカル発生率 [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 14: text = "カウンターダメージ [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 15: text = "剣技ダメージ [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;

                // Equipment effects 16 to 19 and 22 append the raw value, so the stored number is
                // already the percent shown.
                case 16: text = "鎧効果 [ffee88]+" + koukaNum + "%[-]"; break;
                case 17: text = "籠手効果 [ffee88]+" + koukaNum + "%[-]"; break;
                case 18: text = "ズボン効果 [ffee88]+" + koukaNum + "%[-]"; break;
                case 19: text = "ブーツ効果 [ffee88]+" + koukaNum + "%[-]"; break;

                case 20: text = "獲得魔石数 [ffee88]+" + koukaNum + "%[-]"; break;
                case 21: text = "魔石ドロップ率 [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 22: text = "武器効果 [ffee88]+" + koukaNum + "%[-]"; break;

                case 23: text = "プレイヤーレベルアップコスト [ffee88]-" + koukaNum + "%[-]"; break;
                case 24: text = "ボス戦闘時間 [ffee88]+" + koukaNum + "秒[-]"; break;
                case 25: text = "モンスター殲滅力 [ffee88]+" + koukaNum + "%[-]"; break;

                case 26: text = "ミニドラゴンのダメージ [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 27: text = "ミニドラゴンのメガフレイムダメージ [ffee88]+" + koukaNum + "%[-]"; break;
                case 28: text = "ミニドラゴンのスキルチャージ時間 [ffee88]-" + koukaNum + "%[-]"; break;

                case 29: text = "アプリ非起動時の獲得ゴールド [ffee88]+" + koukaNum + "%[-]"; break;
                case 30: text = "ミニドラゴンのクリティカル発生率 [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 31: text = "[ffee88]" + (koukaNum / 100.0) + "%[-]の確率で雑魚モンスターを一撃で倒す"; break;
                // Divided by 100 but shown without a percent sign, so a stored 150 reads as an MP
                // gain of 1.5 per kill.
                case 32: text = "モンスターを倒すたびにMPが[ffee88]" + koukaNum / 100.0 + "[-]回復"; break;

                case 33: text = "魔法効果時間 [ffee88]+" + koukaNum + "%[-]"; break;
                case 34: text = "ブロックまたは回避のタイミングが完璧の時、カウンター攻撃の威力が[ffee88]" + koukaNum + "%[-]上昇する"; break;
                case 35: text = "１分間に[ffee88]" + koukaNum + "回[-]だけ自動でカウンター攻撃を行う"; break;
                case 36: text = "ブーストの最大時間 [ffee88]+" + koukaNum + "秒[-]"; break;

                case 37: text = "ミニドラゴンのクリティカルダメージ [ffee88]+" + koukaNum / 10.0 + "%[-]"; break;
                case 38: text = "通常攻撃ダメージ [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                // The multiplier is derived rather than stored: 6 + (koukaNum - 1) * 3, so a
                // stored 1 gives 6 times, 2 gives 9 and 4 gives 15, while a stored 0 would print
                // 3. English case 39 uses the same formula.
                case 39: text = "ミニドラゴンが6攻撃毎に全体に通常攻撃の[ffee88]" + (6 + (koukaNum - 1) * 3) + "倍[-]のダメージを与える"; break;
                case 40: text = "剣技レベル上限 [ffee88]+" + koukaNum + "[-]"; break;

                case 41: text = "剣攻撃のダメージがフレア威力上昇値の [ffee88]" + koukaNum + "%[-]分増加する"; break;

                default: break;
            }
        }
        else
        {
            // Mirrors the Japanese switch case for case with the same scaling of koukaNum, so a
            // change to any formula or unit has to be made in both branches to keep the languages
            // in step.
            switch (ID)
            {
                case 0: text = "ATK [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 1: text = "[ffee88]-" + koukaNum + "%[-] to consumption magic"; break;
                case 2: text = "Flare Attack Power [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 3: text = "Magic Power Cap [ffee88]+" + koukaNum + "%[-]"; break;
                case 4: text = "Magic Power charge time [ffee88]-" + koukaNum + "%[-]"; break;

                case 5: text = "All Gold [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 6: text = "Monster Gold [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 7: text = "Boss Gold [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 8: text = "Chest monster Gold [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 9: text = "Chest monster Chance [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 10: text = "[ffee88]" + koukaNum / 100.0 + "%[-] chance to increase gold earned by [ffee88]10[-] fold"; break;

                case 11: text = "ATK [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 12: text = "Critical Damage [ffee88]+" + koukaNum / 10.0 + "%[-]"; break;
                case 13: text = "Critical Attack Chance [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;
                case 14: text = "Counter Attack Damage [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 15: text = "Sword Skill Damage [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;

                case 16: text = "Armor Effect [ffee88]+" + koukaNum + "%[-]"; break;
                case 17: text = "Gauntlet Effect [ffee88]+" + koukaNum + "%[-]"; break;
                case 18: text = "Leggings Effect [ffee88]+" + koukaNum + "%[-]"; break;
                case 19: text = "Boots Effect [ffee88]+" + koukaNum + "%[-]"; break;

                case 20: text = "Magic Stone [ffee88]+" + koukaNum + "%[-]"; break;
                case 21: text = "Magic Stone Drop Chance [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 22: text = "Weapon Effect [ffee88]+" + koukaNum + "%[-]"; break;

                case 23: text = "Player Level Up Cost [ffee88]-" + koukaNum + "%[-]"; break;
                case 24: text = "Boss Battle Time [ffee88]+" + koukaNum + "sec.[-]"; break;
                case 25: text = "Suppression Power [ffee88]+" + koukaNum + "%[-]"; break;

                case 26: text = "Mini Dragon's Damage [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 27: text = "Mini Dragon's Mega Flame Damage [ffee88]+" + koukaNum + "%[-]"; break;
                case 28: text = "Mini Dragon's skill charge time [ffee88]-" + koukaNum + "%[-]"; break;

                case 29: text = "[ffee88]+" + koukaNum + "%[-] to the amount of gold earned when the app is not open"; break;
                case 30: text = "Mini Dragon's Critical Attack Chance [ffee88]+" + koukaNum / 100.0 + "%[-]"; break;

                case 31: text = "[ffee88]" + (koukaNum / 100.0) + "%[-] chance to kill non-boss monsters with one attack"; break;
                case 32: text = "Magic power recovers [ffee88]" + koukaNum / 100.0 + "[-] for every monster killed"; break;

                case 33: text = "Magical Effect Time [ffee88]+" + koukaNum + "%[-]"; break;
                case 34: text = "Every time a block or dodge achieves perfect timing, counterattack power increases by [ffee88]" + koukaNum + "%[-]"; break;
                case 35: text = "Automatically counterattacks [ffee88]" + koukaNum + "[-] times a minute"; break;
                case 36: text = "Maximum Boost Time [ffee88]+" + koukaNum + " sec.[-]"; break;

                case 37: text = "Mini Dragon's Critical Damage [ffee88]+" + koukaNum / 10.0 + "%[-]"; break;
                case 38: text = "Normal Attack Damage [ffee88]+" + GlobalParam.NumChangeString(koukaNum) + "%[-]"; break;
                case 39: text = "Mini Dragon deals [ffee88]" + (6 + (koukaNum - 1) * 3) + "[-] times ordinary attack damage against all enemies every 6 attacks"; break;
                case 40: text = "Sword Skill Level Cap [ffee88]+" + koukaNum + "[-]"; break;

                case 41: text = "Sword attack damage increases by [ffee88]" + koukaNum + "%[-] of all flare power enhancements combined"; break;

                default: break;
            }
        }

        return text;
    }
}
