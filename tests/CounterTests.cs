/*
 * xUnit tests of enemy attacks against a level 1 player. The helpers step game time until
 * GlobalParam's paryAttackFlg rises and falls again; that is a red blow, blocked with a left or
 * right swipe. voidAttackFlg works the same way for a blue blow, dodged with a down swipe. Hit
 * reads the Down animation and Counters the saved count of counters. The swipe window is measured
 * in wall-clock milliseconds, so the tests sleep the thread, not game time, before swiping. Other
 * tests cover automatic counters by charge or by time and the counter chain.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

// 敵の攻撃: ブロック、回避、カウンター、自動カウンター、連鎖
public class CounterTests
{
	// レベル 1 で敵は攻撃してくる
	static void Fight(Action more = null)
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("unitLevel0", 1);
			if (more != null) more();
		});
	}

	static bool Hit { get { return Play.Setting.playerControoler.avatar.GetCurrentAnimatorStateInfo(0).IsName("Down"); } }

	static int Counters { get { return PlayerPrefs.GetInt("GiftMissonProgress11"); } }

	// 次の攻撃が始まるまで進める (途中の攻撃は終わらせる)
	static void AwaitBlow()
	{
		// Any blow in progress ends first, so the flag found next belongs to a new attack.
		AwaitImpact();
		// The wait is at most 200 * 0.05 = 10 seconds of game time.
		for (int i = 0; i < 200 && !GlobalParam.paryAttackFlg && !GlobalParam.voidAttackFlg; i++) Play.Wait(0.05f);
		Assert.True(GlobalParam.paryAttackFlg || GlobalParam.voidAttackFlg);
	}

	// 攻撃が当たるか防がれるまで
	static void AwaitImpact()
	{
		// The wait is at most 40 * 0.05 = 2 seconds while a flag is up, then 0.1 more for the
		// outcome to show.
		for (int i = 0; i < 40 && (GlobalParam.paryAttackFlg || GlobalParam.voidAttackFlg); i++) Play.Wait(0.05f);
		Play.Wait(0.1f);
	}

	// チュートリアルの一時停止 (当たる 0.4 秒前) まで進める
	static void AwaitPause()
	{
		// The wait is up to 10 seconds of game time, stopping once the lesson has set timeScale to
		// 0.
		for (int i = 0; i < 200 && Time.timeScale != 0; i++) Play.Wait(0.05f);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void BlockAndDodgeCounterTheBlows()
	{
		// 最後の 1 回ずつが残ったカウンターの練習: 赤の次に青
		Fight(() => {
			PlayerPrefs.SetInt("counterTyutoreal1", 2);
			PlayerPrefs.SetInt("counterTyutoreal2", 2);
		});
		AwaitPause();
		Assert.True(GlobalParam.paryAttackFlg);
		Assert.True(Play.Shows("Red light: block"));
		Assert.NotNull(Game.Find("TyutorealHand4"));
		// 攻撃の始まりから 250 ms より後に左右へ
		Thread.Sleep(800);
		Play.Run("swipe left");
		Assert.True(Play.Shows("CounterText: SUCCESS"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Game.Find("TyutorealHand4"));
		// The lesson count steps from 2 to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("counterTyutoreal1"));
		Play.Wait(1.5f);
		Assert.False(Hit);
		Assert.Equal(1, Counters);
		// 反撃で倒す
		Assert.Equal("1", PlayerPrefs.GetString("GiftMissonProgress1"));

		AwaitPause();
		Assert.True(GlobalParam.voidAttackFlg);
		Assert.True(Play.Shows("Blue light: dodge"));
		Thread.Sleep(800);
		Play.Run("swipe down");
		Assert.True(Play.Shows("CounterText: SUCCESS"));
		Assert.Equal(1f, Time.timeScale);
		Play.Wait(1.5f);
		Assert.False(Hit);
		Assert.Equal(2, Counters);
		Assert.Equal(3, PlayerPrefs.GetInt("counterTyutoreal2"));
		Assert.Equal("2", PlayerPrefs.GetString("GiftMissonProgress1"));
	}

	[Fact]
	public void TooEarlyBlockOnlyGuardsAndKeepsTheLessonPaused()
	{
		Fight(() => {
			PlayerPrefs.SetInt("counterTyutoreal1", 2);
			PlayerPrefs.SetInt("counterTyutoreal2", 2);
		});
		AwaitPause();
		// 攻撃の始まりから 100 ms 後 (250 ms 以内)
		DateTime now = DateTime.Now;
		// enemyAttackStarttime holds milliseconds within the hour. For example, start 125000 and
		// now 125030 give a wait of 70, so the swipe comes 100 ms after the start. If that moment
		// has already passed, there is no sleep.
		int wait = GlobalParam.enemyAttackStarttime + 100 - (now.Minute * 60000 + now.Second * 1000 + now.Millisecond);
		if (wait > 0) Thread.Sleep(wait);
		Play.Run("swipe right");
		Assert.True(Play.Shows("CounterText: TOO FAST"));
		Assert.Equal(0, Counters);
		Assert.Equal(0f, Time.timeScale);
		// 練習中は二度目のスワイプを受け付ける
		Thread.Sleep(300);
		Play.Run("swipe right");
		Assert.True(Play.Shows("CounterText: SUCCESS"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MissingOrWrongSwipeIsHit()
	{
		Fight();
		// 何もしなければ当たる
		AwaitBlow();
		AwaitImpact();
		Assert.True(Hit);
		Play.Wait(2);
		// 攻撃の向きと違うスワイプ
		AwaitBlow();
		// Each swipe is the wrong direction on purpose: down for a red blow, left for a blue one.
		Play.Run(GlobalParam.paryAttackFlg ? "swipe down" : "swipe left");
		AwaitImpact();
		Assert.True(Hit);
		Assert.Equal(0, Counters);
	}

	[Fact]
	public void AutoCounterSpendsAbility35ChargesAndRefillsAfterAMinute()
	{
		// 能力 35: 1 分に 2 回
		Fight(() => PlayerPrefs.SetInt("MasterAbrtyiNum35", 2));
		Assert.Equal(2, GlobalParam.AutoCounterNum);
		// The charges go from 2 to 1 to 0, one per blow.
		for (int n = 1; n >= 0; n--)
		{
			AwaitBlow();
			AwaitImpact();
			Assert.False(Hit);
			Assert.Equal(n, GlobalParam.AutoCounterNum);
		}
		Assert.True(Play.Shows("CounterText: AUTO COUNTER"));
		AwaitBlow();
		AwaitImpact();
		Assert.True(Hit);
		// 最初の自動カウンターから 60 秒で戻る
		for (int i = 0; i < 160 && GlobalParam.AutoCounterNum == 0; i++) Play.Wait(0.5f);
		Assert.Equal(2, GlobalParam.AutoCounterNum);
		AwaitBlow();
		AwaitImpact();
		Assert.False(Hit);
	}

	[Fact]
	public void FairyAutoCounterLastsItsTimeThenEnds()
	{
		// 動画の報酬 "AutoACounterTime": 10 分のあいだ回数の制限なし
		Fight(() => PlayerPrefs.SetString("AutoACounterTime", DateTime.Now.Ticks.ToString()));
		Play.Wait(1);
		Assert.True(GlobalParam.autoCounterFlg);
		for (int n = 0; n < 3; n++)
		{
			AwaitBlow();
			AwaitImpact();
			Assert.False(Hit);
		}
		// No ability 35 is set, so the count stays 0 and the fairy time alone countered the blows.
		Assert.Equal(0, GlobalParam.AutoCounterNum);
		// 10 分を過ぎると消える
		PlayerPrefs.SetString("AutoACounterTime", DateTime.Now.AddMinutes(-11).Ticks.ToString());
		Play.Wait(3.5f);
		Assert.False(GlobalParam.autoCounterFlg);
		Assert.False(PlayerPrefs.HasKey("AutoACounterTime"));
		AwaitBlow();
		AwaitImpact();
		Assert.True(Hit);
	}

	[Fact]
	public void CounterChainGrowsWithSkill8AndBreaksOnAHit()
	{
		Fight(() => {
			PlayerPrefs.SetInt("Abirty8", 1);
			PlayerPrefs.SetInt("MasterAbrtyiNum35", 2);
		});
		for (int n = 1; n <= 2; n++)
		{
			AwaitBlow();
			AwaitImpact();
			Play.Wait(0.5f);
			// The chain grows by one per counter: 1, then 2.
			Assert.Equal(n, GlobalParam.counterChain);
			Assert.Equal(n.ToString(), Play.Get<UILabel>("CounterChainLabel").text);
		}
		// The third blow finds no charge left and lands, which resets the chain to 0 and removes
		// its display after half a second.
		AwaitBlow();
		AwaitImpact();
		Assert.True(Hit);
		Assert.Equal(0, GlobalParam.counterChain);
		Play.Wait(0.5f);
		Assert.Null(Game.Find("CounterChain"));
	}
}
