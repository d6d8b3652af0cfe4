/*
 * xUnit tests of the boss fight. Each test starts a dungeon with PlayerPrefs set up, presses
 * buttons by name, lets game time pass, then checks GlobalParam's step, flags and timer, the saved
 * progress keys and which scene objects exist. AtBossButton builds the shared start: stage 1 with
 * the boss button shown and no enemy attacks. It takes level 50 where one tap must win and 0 where
 * the fight must run out. ClearDansion behaves as the last cleared stage counted from zero, with
 * -1 for none, and the stage label shows it plus two (28 gives STAGE 30, -1 gives STAGE 1).
 */
using UnityEngine;
using Xunit;

// ボス戦: 勝利、撤退、時間切れ、ゲージと時間の決まり、宝箱
public class BossTests
{
	// ボスの枠 0
	static EnemyControoler Boss { get { return Play.Setting.enemyControoler[0]; } }

	// ボス戦のボタンが出ている 1 面から (攻撃は来ない)
	static void AtBossButton(int level, System.Action more = null)
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("PreClearMissonID", 0);
			PlayerPrefs.SetInt("unitLevel0", level);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
			// The extra settings run after the defaults, so they can override any of them.
			if (more != null) more();
		});
		// With PreClearMissonID 0 on stage 1, the button shows in place of the gauge bar.
		Assert.NotNull(Game.Find("BossBattleButton"));
		Assert.Null(Game.Find("BossApperBar"));
	}

	[Fact]
	public void BossClearGoesToNextStageAndRecordsIt()
	{
		AtBossButton(50);
		Play.Click("BossBattleButton");
		Assert.True(Play.Shows("BOSS\\nBATTLE"));
		Assert.Null(Game.Find("MenuOpenButton"));
		Assert.NotNull(Game.Find("BossEscapeButton"));
		Play.Wait(1.5f);
		Assert.True(GlobalParam.bossFlg);
		Assert.True(Boss.stanbyFlg);
		// The boss name and its formatted max HP are joined by two spaces.
		Assert.Equal(MonsterData.MonstarNameEN[Boss.enemyID] + "  " + GlobalParam.NumChangeString(Boss.MaxHP), Play.Get<UILabel>("BossHPBarLabel").text);
		Play.Run("tap");
		Play.Wait(0.5f);
		// Half a second after a single tap at level 50, the fight is already won.
		Assert.Equal(GlobalParam.STEP.GAMECLEAR, GlobalParam.nowStep);
		Assert.Equal(0, PlayerPrefs.GetInt("ClearDansion"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress2"));
		Assert.False(PlayerPrefs.HasKey("BossEnemyID"));
		Play.Wait(3);
		// Three more seconds lead from GAMECLEAR back to normal battle on stage 2.
		Assert.Equal(GlobalParam.STEP.NORMALBATTLE, GlobalParam.nowStep);
		Assert.Equal(1, GlobalParam.StartMissionID);
		Assert.Equal("STAGE 2", Play.Get<UILabel>("StageLabel").text);
		Assert.False(GlobalParam.bossFlg);
		Assert.True(GlobalParam.haveGold > 0);
		// 新しい面はゲージから
		Assert.NotNull(Game.Find("BossApperBar"));
		Assert.Null(Game.Find("BossBattleButton"));
	}

	[Fact]
	public void WithdrawReturnsToTheSameStage()
	{
		AtBossButton(0);
		Play.Click("BossBattleButton");
		Play.Wait(3);
		Assert.NotNull(Boss);
		Play.Click("BossEscapeButton");
		Play.Wait(0.5f);
		Assert.Equal(GlobalParam.STEP.NORMALBATTLE, GlobalParam.nowStep);
		Assert.False(GlobalParam.bossFlg);
		Assert.Equal("STAGE 1", Play.Get<UILabel>("StageLabel").text);
		// A value of -1 means no stage is cleared, so withdrawing records nothing.
		Assert.Equal(-1, PlayerPrefs.GetInt("ClearDansion"));
		// 撤退ではステージの幕を出さず、ボス戦をもう一度選べる
		Assert.Null(Game.Find("GameText"));
		Assert.NotNull(Game.Find("BossBattleButton"));
		Assert.NotNull(Game.Find("MenuOpenButton"));
		Assert.Null(Game.Find("BossBattleTimeBar"));
	}

	[Fact]
	public void TimeOutIsGameOverAndBackToTheStage()
	{
		// スキルツリーの節 1 (能力 24) でボス戦は 3 秒長い
		AtBossButton(0, () => PlayerPrefs.SetInt("PlayerSkill1", 1));
		Play.Click("BossBattleButton");
		// ボスが立つまで時計は止まっている
		Play.Wait(0.9f);
		// 33 is 30 plus 3 from the skill. The boss is not standing 0.9 seconds after the click, so
		// nothing has been taken off yet.
		Assert.Equal(33f, GlobalParam.bossBattleTime);
		Play.Wait(2);
		Assert.True(GlobalParam.bossBattleTime < 33f);
		Assert.Equal(GlobalParam.bossBattleTime.ToString("F2"), Play.Get<UILabel>("BossBattleTimeBarLabel").text);
		// By now 0.9 + 2 + 32 = 34.9 seconds have passed since the click, beyond the 33 seconds
		// plus the stand-up delay, so time has run out.
		Play.Wait(32);
		Assert.True(Play.Shows("WITHDRAW"));
		Assert.Equal(GlobalParam.STEP.NORMALBATTLE, GlobalParam.nowStep);
		Assert.Equal("STAGE 1", Play.Get<UILabel>("StageLabel").text);
		Assert.Equal(-1, PlayerPrefs.GetInt("ClearDansion"));
		Assert.NotNull(Game.Find("BossBattleButton"));
		Assert.False(GlobalParam.bossFlg);
	}

	[Fact]
	public void EmptyGaugeStartsTheBossFightOnce()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("unitLevel0", 50);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		for (int i = 0; i < 30 && GlobalParam.clearpoint > 0; i++) Play.Run("tap");
		Assert.Equal(0, GlobalParam.clearpoint);
		Play.Wait(2);
		Assert.Equal(GlobalParam.STEP.BOSSBATTLE, GlobalParam.nowStep);
		// A fight started from the gauge records the stage's PreClearMissonID, which is why the
		// button shows after the withdrawal.
		Assert.Equal(0, PlayerPrefs.GetInt("PreClearMissonID"));
		// 撤退すると次はゲージでなくボタンになる
		Play.Click("BossEscapeButton");
		Play.Wait(0.5f);
		Assert.NotNull(Game.Find("BossBattleButton"));
		Play.Wait(5);
		Assert.Equal(GlobalParam.STEP.NORMALBATTLE, GlobalParam.nowStep);
	}

	[Fact]
	public void GaugePointsFromStageSixFollowRankAndEnemyCount()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 5);
			PlayerPrefs.SetInt("unitLevel0", 100);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		Play.Wait(1);
		Assert.Equal(2, GlobalParam.maxEnemyNum);
		// The slots are copied before the tap, because killed enemies may be replaced in the live
		// array.
		EnemyControoler[] before = (EnemyControoler[])Play.Setting.enemyControoler.Clone();
		Play.Run("tap");
		// 撃破ごとに 10 * 階級 / 100 / 同時の数
		int expected = 100;
		foreach (EnemyControoler e in before)
			if (e != null && e.deadFlg) expected -= 10 * e.rank / 100 / 2;
		// At least one enemy must have died, or the equality below would prove nothing.
		Assert.True(expected < 100);
		Assert.Equal(expected, GlobalParam.clearpoint);
	}

	[Fact]
	public void BossOfStage30DropsATreasureBoxAndReloadsTheScene()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 28);
			PlayerPrefs.SetInt("PreClearMissonID", 29);
			PlayerPrefs.SetInt("GiftMissonProgress8", 28);
			PlayerPrefs.SetInt("unitLevel0", 200);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		Assert.Equal("STAGE 30", Play.Get<UILabel>("StageLabel").text);
		Play.Click("BossBattleButton");
		Play.Wait(1.5f);
		// The scene root is kept so that its removal by the reload can be seen afterwards.
		GameObject scene = Play.Setting.gameObject;
		Play.Run("tap");
		Play.Wait(0.5f);
		Assert.NotNull(Game.Find("TorejyarBox(Clone)"));
		Play.Wait(2);
		Assert.Equal(1, PlayerPrefs.GetInt("HaveTorejyar"));
		// 5 面ごとにシーンを読み直し、ゴールドを保存する
		Play.Wait(1);
		Assert.True(scene == null);
		Assert.Equal(GlobalParam.haveGold.ToString(), PlayerPrefs.GetString("HaveGold"));
		Assert.True(GlobalParam.haveGold > 0);
		Play.Wait(0.5f);
		Assert.Equal("STAGE 31", Play.Get<UILabel>("StageLabel").text);
	}

	// ゴールドラッシュ (Lv 1 で +100%) はボスの金貨も倍にする
	[Fact]
	public void GoldRushDoublesTheBossGold()
	{
		AtBossButton(50, () => {
			PlayerPrefs.SetInt("Abirty4", 1);
			PlayerPrefs.SetFloat("NowMP", 20f);
		});
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		Play.Click("MagicIcon3");
		Play.Click("BossBattleButton");
		Play.Wait(1.5f);
		// The last factor 2 is the gold rush bonus. A coin with exactly this amount must exist
		// right after the killing tap, before any coin vanishes.
		double gold = System.Math.Floor(GetState.GetDefaltGetSoul(Boss.MaxHP, 1) * 3 * 2);
		Play.Run("tap");
		var coins = new System.Collections.Generic.List<double>();
		foreach (GameObject go in Host.SceneObjects())
			if (go.activeInHierarchy && go.GetComponent<GetGold>() != null) coins.Add(go.GetComponent<GetGold>().gertGold);
		Assert.Contains(gold, coins);
	}
}
