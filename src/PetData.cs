/*
 * Holds static lookup tables for pets: a small stat table, and a 43-row skill table whose rows
 * line up by index with a Japanese and an English name array. Nothing is computed here. The arrays
 * are public and static, so they are read through the class without any instance, and the skill
 * table and both name arrays must keep the same length and order.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but has no instance members, so every instance and the class share
/// one copy of each table.
/// </summary>
public class PetData : MonoBehaviour {

    /// <summary>
    /// Seven rows of six values, all identical, so any row index from 0 to 6 gives the same
    /// numbers.
    /// </summary>
    public static long [,] PetDatas =
        new long [,]
    {

    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},
    {5,100,200,1000,100,5},

    };

    /// <summary>
    /// In each five-column row, the first value rises strictly from 25 to 4500 and the second and
    /// fifth are always 0. The third is shared by rows of one kind: every Dragon Power Up row has
    /// 26 and every ATK UP row has 11. The fourth grows with the level, as in 10, 50, 100 and on up
    /// to 4000 for the Dragon rows.
    /// </summary>
    public static long[,] PetSkillDatas =
        new long[,]
    {

{25,0,26,10,0},
{50,0,38,15,0},
{100,0,7,1000,0},
{150,0,26,50,0},
{200,0,30,100,0},
{250,0,14,50,0},
{300,0,26,100,0},
{350,0,15,30,0},
{400,0,4,15,0},
{450,0,26,250,0},
{500,0,9,150,0},
{550,0,5,1000,0},
{600,0,26,500,0},
{650,0,11,100,0},
{700,0,38,250,0},
{750,0,26,750,0},
{800,0,6,1500,0},
{850,0,1,15,0},
{900,0,26,1000,0},
{950,0,22,10,0},
{1000,0,21,100,0},
{1050,0,27,50,0},
{1100,0,14,100,0},
{1150,0,23,5,0},
{1200,0,26,1500,0},
{1250,0,3,20,0},
{1300,0,5,1500,0},
{1350,0,37,200,0},
{1400,0,11,500,0},
{1450,0,2,100,0},
{1500,0,26,2000,0},
{1600,0,15,200,0},
{1700,0,20,15,0},
{1800,0,27,100,0},
{1900,0,22,15,0},
{2000,0,11,1000,0},
{2250,0,26,2500,0},
{2500,0,38,1000,0},
{2750,0,5,2000,0},
{3000,0,26,3000,0},
{3500,0,11,2000,0},
{4000,0,2 , 500, 0},
{4500,0,26,4000,0},

    };

    /// <summary>
    /// Entry i names row i of PetSkillDatas, and both hold 43 entries.
    /// </summary>
    public static string[] PetSkillNameJP =
        new string[] {
"ファイアブレス強化 Lv１",
"通常攻撃ダメージUP Lv1",
"ボスゴールドUP Lv1",
"ファイアブレス強化 Lv2",
"ミニドラゴンクリティカル発生率UP Lv1",
"カウンターダメージUP Lv1",
"ファイアブレス強化 Lv3",
"剣技ダメージUP Lv1",
"MP回復速度UP Lv1",
"ファイアブレス強化 Lv4",
"ミミック出現率UP Lv1",
"全獲得ゴールドUP Lv1",
"ファイアブレス強化 Lv5",
"攻撃力UP Lv1",
"通常攻撃ダメージUP Lv2",
"ファイアブレス強化 Lv6",
"雑魚ゴールドUP Lv1",
"消費MP減少 Lv1",
"ファイアブレス強化 Lv7",
"武器効果UP Lv1",
"魔石ドロップ率UP Lv1",
"メガフレイム強化 Lv1",
"カウンターダメージUP Lv2",
"プレイヤーレベルアップコスト減少 Lv1",
"ファイアブレス強化 Lv8",
"MP最大値UP Lv1",
"全獲得ゴールドUP Lv2",
"ミニドラゴンクリティカルダメージUP Lv1",
"攻撃力UP Lv2",
"フレア威力UP Lv1",
"ファイアブレス強化 Lv9",
"剣技ダメージUP Lv2",
"獲得魔石個数Up Lv1",
"メガフレイム強化 Lv2",
"武器効果UP Lv2",
"攻撃力UP Lv3",
"ファイアブレス強化 Lv10",
"通常攻撃ダメージUP Lv3",
"全獲得ゴールドUP Lv3",
"ファイアブレス強化 Lv11",
"攻撃力UP Lv4",
"フレア威力UP Lv2",
"ファイアブレス強化 Lv12",
        };

    /// <summary>
    /// Uses the same order as the Japanese list, so one row index selects matching names in both
    /// languages.
    /// </summary>
    public static string [] PetSkillNameEN =
        new string [] {
    "Dragon Power Up Lv.1",
"Normal Attack Damage Up Lv.1",
"Boss Gold Increase Lv.1",
"Dragon Power Up Lv.2",
 "Mini Dragon's Critical Attack Chance Up Lv.1",
"Counter Attack Damage Up Lv.1",
"Dragon Power Up Lv.3",
"Sword Skill Damage Up Lv.1",
"Magic Power charge time Up Lv.1",
"Dragon Power Up Lv.4",
"Chest monster Chance UP Lv.1",
"All Gold Increase Lv.1",
"Dragon Power Up Lv.5",
"ATK UP Lv.1",
"Normal Attack Damage Up Lv.2",
 "Dragon Power Up Lv.6",
"Monster Gold Increase Lv.1",
"Consumption Magic Power Decrease Lv.1",
"Dragon Power Up Lv.7",
"Weapon Effect Increase Lv.1",
"Magic Stone Drop Chance Up Lv.1",
"Mega Flame Power Up Lv.1",
"Counter Attack Damage Up Lv.2",
"Player Level Up Cost Decrease Lv.1",

"Dragon Power Up Lv.8",
"Magic Power Cap Up Lv.1",
"All Gold Increase Lv.2",
"Mini Dragon's Critical Damage Up Lv.1",
"ATK UP Lv.2",
"Flare Attack Power Up Lv.1",

"Dragon Power Up Lv.9",
"Sword Skill Damage Up Lv.2",
"Received Magic Stone Increase Lv.1",

"Mega Flame Power Up Lv.2",
"Weapon Effect Increase Lv.2",
"ATK UP Lv.3",
"Dragon Power Up Lv.10",
"Normal Attack Damage Up Lv.3",
"All Gold Increase Lv.3",
"Dragon Power Up Lv.11",
"ATK UP Lv.4",
"Flare Attack Power Up Lv.2",
"Dragon Power Up Lv.12",

    };
}
