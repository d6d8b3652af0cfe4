/*
 * Holds game-wide state in static fields shared by every script that reads or writes them,
 * together with an enum of game steps and two numeric helpers. abirtyBunas keeps one value per
 * ability ID, and its 42 slots line up with the IDs 0 to 41 that AbirtyText.BuildAbirtyText
 * describes and AddEffectWindow lists, while langage picks the language of that text.
 * getAvarageNum sums a level series, and NumChangeString turns a double into the whole-number text
 * shown in ability descriptions.
 */
using UnityEngine;

public class GlobalParam : MonoBehaviour {

    /// プレイヤーのレベル上限
    public static int playerATKUPLimit = 600;

    /// ボスモンスター出現時のHP上昇が行われる周期
    public static int enemyHPBurstStartStage = 115;

    /// ボスモンスター出現時のゴールドドロップ最大倍率
    public static int enemyDropGoldMaxKeisuu = 150;

    public static int enemyAttackStarttime = 0;

    /// パリィによる攻撃がなされている間はtrueになるフラグ
    public static bool paryAttackFlg = false;

    public static bool voidAttackFlg = false;

    /// ボスモンスターのHP上昇周期当たりの上昇率
    public static int bossHPKeisuuBetweenStage = 5;

    /// タップが可能なポイントの最大値
    public static int clearMaxpoint = 100;

    /// 集めたタップポイントの量
    public static int clearpoint = 0;

    /// ボスバトルが起動中である場合はtrueになるフラグ
    public static bool bossFlg = false;

    /// ボスバトルの制限時間の最大値
    public static float bossBattleMaxTime = 30f;

    /// 現在のボスバトルにおけるの制限時間を取得するフィールド
    public static float bossBattleTime = 0f;

    /// 敵モンスターの最大出現数
    public static int maxEnemyNum = 4;

    /// [フィールド]前回のレベルアップからの経過タップ量
    public static int playerLevelUpTime = 1;

    /// [フィールド]前回の武器レベルアップからの経過タップ量
    public static int weponLevelUpTime = 1;

    /// [フィールド]前回のドラゴンレベルアップからの経過タップ量
    public static int petLevelUpTime = 1;

    /// プレイヤーの性別番号
    public static int playerSex = 0;

    public static int enemyMaxAttackNum = 1;

    public static int enemyAttackNum = 0;

    /// 点滅するメッセージのウィンドウが表示されている場合はtrueになるフラグ
    public static bool WindowOpenFlg = false;

    /// 点滅するメッセージのウィンドウが表示されている場合はtrueになるフラグ
    public static bool WindowOpenFlg2 = false;

    /// 点滅するメッセージのウィンドウが表示されている場合はtrueになるフラグ
    public static bool WindowOpenFlg3 = false;

    /// バナー上のメニューボタンを押せる状態はtrueになるフラグ
    public static bool openMenuButtonFlg = false;

    /// 所持ジェム数
    public static double haveGem = 0;

    /// プレイヤーデータ参照用番号
    public static int playerDataIndex = 0;

    /// 所持ゴールド
    public static double haveGold = 0;

    /// ゲームを再スタートする場合にtrueになるフラグ
    public static bool restartFlg = false;

    /// ターゲットの敵モンスターオブジェクトの位置リスト
    public static Vector3[] targetObjPos;

    /// 現在のMP
    public static float nowMP = 0f;

    /// MPの上限値
    public static float MaxMP;

    public static float buffTime = 0f;

    /// ゴールド量増加倍率
    public static float AttackGoldBunas;

    /// ゴールド増量の特殊効果の適応時間を取得するフィールド
    public static float goldUpTime = 0f;

    /// ドラゴンの増加倍率
    public static float PetBustBunas;

    /// ドラゴンのバフ効果の適応時間を取得するフィールド
    public static float PetBustBunasTime = 0f;

    /// [フィールド]ドラゴンのID
    public static int petID = 0;

    public static float PetAttackTime = 2f;

    /// <summary>
    /// Five zero-filled slots; any index outside 0 to 4 throws.
    /// </summary>
    public static float[] magicRetyageTime = new float[5];

    public static bool prestageFlg = false;

    public static int preStageLevel = 450;

    /// 集めたタップポイントの量
    public static int tapCount = 0;

    public static int attackBurstTime = 60;

    /// 味方モンスターがいた場合にカウンター攻撃を行う周期
    public static int autoCounterTime = 10;

    public static bool enemyAttackFlg = false;

    public static bool escapeFlg = false;

    public static int upGreadLabelInstanceCount = 0;

    /// オートモードが有効化されている場合にtrueになるフラグ
    public static bool autoAttack = false;

    /// オートカウンターモードがオンの時、Trueになるフラグ
    public static bool autoCounterFlg = false;

    public static float burstTime = 0f;

    public static int AutoCounterNum = 0;

    public static int AutoCounterRetyageTime = 0;

    public static int counterChain = 0;

    /// チュートリアルでトレジャーが出現したか
    public static bool torejyarDropFlg = false;

    /// カウンターチュートリアル出現
    public static bool counterTyutorealFlg = false;

    /// ゲームスピード
    public static float gameSpeed = 1f;

    /// サインイン状態
    public static bool singInFlg = false;

    /// 広告の初回ローディングを行うのかのフラグ
    public static bool farstAdLoadFlg = false;

    public static int StartMissionID = 0;

    /// Lowモード
    public static bool lowEffectFlg = false;

    /// 現在のスキルベージ数の記録
    public static int skillBage = 0;

    /// 現在の武器ベージ数の記録
    public static int weaponBage = 0;

    /// ジェム獲得用再広告視聴回数
    public static int gemDropRetyageCount = 0;

    /// 日本語と英語の切り替えの番号(現在は日本語と英語のみ)
    public static int langage = 0;

    /// SE ON/OFF
    public static bool audioFlg;

    /// ステージ進行を分割する各制御処理の状態を表すenum
    public enum STEP
    {
        /// リセット値.
        NONE = -1,

        /// 最初画面
        TITLE = 0,

        /// スタートかログイン待ち
        GAMESTANDBY,

        /// 通常ゲームシーン
        GAME,

        /// ゲームオーバー
        GAMEOVER,

        /// <summary>
        /// Members after TITLE count up by one, so GAMECLEAR is 4, BOSSBATTLE 7 and NUM 9, the
        /// number of states from TITLE onward with NONE left out. Inserting a member shifts every
        /// later value, including any value stored as a number.
        /// </summary>
        GAMECLEAR,

        NORMALBATTLE,

        BOSSBATTLESANBUY,

        /// ボスバトル中
        BOSSBATTLE,

        /// チュートリアル
        TURTREAL,

        /// ステートの数
        NUM,
    }

    /// 現在のステップ
    public static STEP nowStep;

    /// 次のステップ
    public static STEP nextStep;

    /// ランキング用
    public static string leaderboardID = "YOUR_LEADERBOARD_ID";

    /// ランキング用
    public static string leaderboardID2 = "YOUR_LEADERBOARD_ID_2";

    /// アビリティ効果の値
    public static double[] abirtyBunas = new double[42];

    /// <summary>
    /// Despite the name it returns the total of the series, not its mean.
    /// </summary>
    public static float getAvarageNum(float min, float addNum, int level)
    {
        // Sum of an arithmetic series: level terms starting at min and rising by addNum. Example:
        // min 10, addNum 5, level 3 gives (10 + 10 + 5*2) / 2 * 3 = 45, which is 10 + 15 + 20.
        float total = (min + min + addNum * (level - 1)) / 2f * level;
        // Level 1 is forced to 0 even though the formula gives min, so min 10 at level 1 returns
        // 0, while level 0 already yields 0 because the formula multiplies by level. For level 2
        // with addNum 5 the full 10 + 15 = 25 is returned.
        if (level == 1)
        {
            total = 0f;
        }
        return total;
    }

    /// <summary>
    /// AbirtyText uses this for the values it shows as whole numbers.
    /// </summary>
    public static string NumChangeString(double amount)
    {
        // Floor rounds toward negative infinity, so 7.9 becomes 7 and -2.5 becomes -3, and no
        // fraction reaches the formatter.
        amount = System.Math.Floor(amount);
        // The "0" format writes the floored value with no decimals and no group separators, and
        // that digit string goes to BigNumberUtil.ToBigNumber, whose result is returned unchanged.
        string text = BigNumberUtil.ToBigNumber(amount.ToString("0"));
        return text;
    }
}
