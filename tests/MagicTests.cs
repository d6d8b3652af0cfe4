/*
 * Tests the magic window: five spells learned through Abirty1-5, MP spent with a recharge for each
 * spell, MP refilled from a stored timestamp, and the dragon burst timer. Learned writes the keys
 * inside the Play.Dungeon seed so they are in place before the game starts. Ready reads whether a
 * spell icon's button is enabled, which the tests use both for recharge and for a cost that MP
 * can't cover.
 */
using System;
using UnityEngine;
using Xunit;

// 魔法: ウィンドウ、5 つの魔法、MP、リチャージ、時間での回復
public class MagicTests
{
	// 魔法 0-4 (スキル 1-5) を覚え、MP は満タン: 12 + 18 + 24 + 18 + 30
	static void Learned(float mp = 102f, System.Action more = null)
	{
		// The optional extra action runs last, so it can override any key written here.
		Play.Dungeon(() => {
			for (int skill = 1; skill <= 5; skill++) PlayerPrefs.SetInt("Abirty" + skill, 1);
			PlayerPrefs.SetFloat("NowMP", mp);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
			if (more != null) more();
		});
	}

	/// <summary>
	/// A disabled button covers both a running recharge and an unaffordable cost, so each test sets
	/// up only one of the two.
	/// </summary>
	static bool Ready(int id)
	{
		return Play.Setting.magicControoler.magicIcon[id].button.enabled;
	}

	[Fact]
	public void CastEachSpellSpendingMpWithRecharge()
	{
		Learned();
		Assert.Equal(102f, GlobalParam.MaxMP);
		Assert.True(Play.Shows("MPLabel: MP\\n102/102"));
		Assert.Null(Game.Find("MagicIcon0"));
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		for (int i = 0; i < 5; i++) Assert.True(Ready(i));

		EnemyControoler enemy = Play.Setting.enemyControoler[0];
		double hp = enemy.HP;
		// Costs the tests expect for spells 0 to 4: 102 - 10 - 15 - 20 - 15 - 25 = 17, which is
		// the label checked after the loop.
		int[] cost = { 10, 15, 20, 15, 25 };
		float mp = 102f;
		for (int i = 0; i < 5; i++)
		{
			Play.Click("MagicIcon" + i);
			Play.Wait(1);
			mp -= cost[i];
			Assert.Equal(mp, GlobalParam.nowMP);
			Assert.Equal(mp, PlayerPrefs.GetFloat("NowMP"));
			// リチャージ中はもう一度は唱えられない
			Assert.False(Ready(i));
			// Run returns the game's refusal text where Click would fail, so the disabled state is
			// observed directly.
			Assert.Equal("button MagicIcon" + i + " is disabled", Play.Run("click MagicIcon" + i));
		}
		Assert.Equal("MP\n17/102", Play.Get<UILabel>("MPLabel").text);
		// 炎は敵に当たる、強化、ゴールド、ドラゴン
		Assert.True(enemy.HP < hp || enemy.deadFlg);
		// A range rather than an exact value, since game time passes between the cast and this
		// check.
		Assert.InRange(GlobalParam.buffTime, 25f, 30f);
		Assert.True(GlobalParam.AttackGoldBunas > 0);
		Assert.True(GlobalParam.PetBustBunas > 0);
		// リチャージは 1 秒に 1 ずつ (唱えるたびの描き直しで速くならない)、尽きると炎がまた唱えられる
		float left = GlobalParam.magicRetyageTime[0];
		Play.Wait(10);
		Assert.InRange(left - GlobalParam.magicRetyageTime[0], 9.5f, 10.5f);
		Assert.False(Ready(0));
		Play.Wait(left - 9.5f);
		Assert.True(Ready(0));
		Assert.False(Ready(4));
		// No saved recharge key remains for spell 0 once its recharge has ended.
		Assert.False(PlayerPrefs.HasKey("MagicRetyageTime0"));
	}

	[Fact]
	public void MpRefillsOneEveryMinuteAway()
	{
		Learned(20f);
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		// 足りない魔法は押せない
		Assert.True(Ready(0));
		Assert.False(Ready(4));
		// 5 分前から数えると 5 回復し、時刻は今に戻る
		PlayerPrefs.SetString("MPRechageTime", DateTime.Now.AddMinutes(-5).AddSeconds(-1).Ticks.ToString());
		Play.Wait(3.5f);
		Assert.Equal(25f, GlobalParam.nowMP);
		Assert.Equal(25f, PlayerPrefs.GetFloat("NowMP"));
		Assert.True(Ready(4));
		Assert.Equal("MP\n25/102", Play.Get<UILabel>("MPLabel").text);
		// 上限で止まる
		PlayerPrefs.SetString("MPRechageTime", DateTime.Now.AddHours(-5).Ticks.ToString());
		Play.Wait(3.5f);
		Assert.Equal(102f, GlobalParam.nowMP);
	}

	// ボスが立つ前の炎は狙う敵がいなくても唱えられる
	[Fact]
	public void FireBeforeTheBossStandsStillGoesOff()
	{
		Learned(102f, () => PlayerPrefs.SetInt("PreClearMissonID", 0));
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		Play.Click("BossBattleButton");
		Play.Click("MagicIcon0");
		Play.Wait(1);
		// 102 - 10 = 92 shows the fire spell was cast even with no enemy to target.
		Assert.Equal(92f, GlobalParam.nowMP);
		Assert.False(Ready(0));
	}

	// 値段は端数まで: 15% 引き (ペットの Lv 850) の炎は 8.5 で、MP 8.2 では唱えられない
	[Fact]
	public void CostKeepsItsFraction()
	{
		// PetLevel0 849 is the Lv 850 named above. It gives 10 × 0.85 = 8.5, and the label shows
		// the fraction; 8.2 MP is short of it.
		Learned(8.2f, () => PlayerPrefs.SetInt("PetLevel0", 849));
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		Assert.Equal("MP:8.5", Play.Get<UILabel>("MagicIcon0/MPCost").text);
		Assert.False(Ready(0));
	}

	// ドラゴンバーストの時間 (能力 33 が 60 で 96 秒) はリチャージ (90 秒) より長い: 唱え直しても 1 秒に 1 ずつ減る
	[Fact]
	public void DragonBurstCastAgainCountsOncePerSecond()
	{
		Learned(102f, () => PlayerPrefs.SetInt("PlayerSkill4", 6));
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		Play.Click("MagicIcon4");
		// 91 seconds outlasts the 90-second recharge, so icon 4 can be cast again while the burst
		// time is still running.
		Play.Wait(91);
		Assert.True(GlobalParam.PetBustBunasTime > 0);
		Play.Click("MagicIcon4");
		Play.Wait(1);
		float left = GlobalParam.PetBustBunasTime;
		Play.Wait(10);
		// Exact equality: after a second cast, the burst time must still drop by only 1 each
		// second.
		Assert.Equal(left - 10, GlobalParam.PetBustBunasTime);
	}
}
