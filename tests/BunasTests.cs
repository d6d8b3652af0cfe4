/*
 * xUnit tests of the login bonus and the idle reward, both keyed on DateTime.Now tick counts saved
 * as strings in PlayerPrefs. HoursAgo and Blocks write a past tick value before the game reads it,
 * either in the Play.Dungeon setup or, for Blocks, by sending ChackSleepBunas to the game
 * controller at once. Pause and resume stand for leaving and coming back, and the checks look at
 * buttons, windows, saved counts and gold.
 */
using System;
using UnityEngine;
using Xunit;

// ログインボーナスと放置報酬
public class BunasTests
{
	static string HoursAgo(double hours)
	{
		return DateTime.Now.AddHours(-hours).Ticks.ToString();
	}

	// ログインボーナスを受け取ったところから (箱とパークのテストも使う)
	internal static void AfterLoginBonus()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 4);
			PlayerPrefs.SetString("GetLoginBunasTime", HoursAgo(30));
		});
		GlobalParam.langage = 1;
		Play.Click("LoginBunasButton");
		Assert.NotNull(Game.Find("LoginBunasWindow"));
		Play.Click("LoginBunasGetButton");
	}

	// ステージ 4 を越え、前の受け取りが 24 時間より前なら出る。受け取ると箱 2 とパーク 25
	[Fact]
	public void LoginBonusGivesBoxesAndPerkPoints()
	{
		AfterLoginBonus();
		Assert.Null(Game.Find("LoginBunasWindow"));
		Assert.Null(Game.Find("LoginBunasButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("HaveTorejyar"));
		Assert.Equal(25, PlayerPrefs.GetInt("ParkPoint"));
		// 戻ってきても 24 時間たつまで出ない
		Play.Run("pause");
		Play.Run("resume");
		Play.Wait(0.2f);
		Assert.Null(Game.Find("LoginBunasButton"));
		// メニューが押せる
		Play.Click("MenuOpenButton");
		Assert.NotNull(Game.Find("MenuWindow"));
	}

	// 起動のたびに確かめる (ステージによらない)。出るのは前の受け取りから 24 時間後
	[Theory]
	[InlineData(3, 30, true)]
	[InlineData(4, 23, false)]
	public void LoginBonusNeedsADay(int cleared, double hours, bool shown)
	{
		// Stage 3 after 30 hours shows the button and stage 4 after 23 hours does not, so the
		// elapsed day decides and the stage does not.
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", cleared);
			PlayerPrefs.SetString("GetLoginBunasTime", HoursAgo(hours));
		});
		Assert.Equal(shown, Game.Find("LoginBunasButton") != null);
	}

	// 放置報酬: 離れていた後の起動で SleepBunasButton。初回はチュートリアル 9 の後、次からはすぐにゴールド
	[Fact]
	public void IdleRewardAfterTimeAway()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("GiftMissonProgress8", 9);
			PlayerPrefs.SetInt("TrainingTyutorealFlg9", 0);
			PlayerPrefs.SetString("SleepBunasTime", HoursAgo(2));
		});
		Assert.NotNull(Game.Find("SleepBunasButton"));
		double gold = double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
		// Two hours are 120 minutes, which is 40 blocks of 3 minutes.
		Assert.Equal(Blocks(40), gold);
		Play.Click("SleepBunasButton");
		Assert.Null(Game.Find("SleepBunasButton"));
		// チュートリアルを読み終えると受け取る
		Assert.NotNull(Game.Find("TyutorealWindow"));
		Assert.Equal(0, GlobalParam.haveGold);
		// The test clicks through up to five tutorial pages until the window closes.
		for (int i = 0; i < 5 && Game.Find("TyutorealWindow") != null; i++) Play.Click("TyutorealWindow");
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg9"));
		Assert.Equal(gold, GlobalParam.haveGold);
		Assert.Equal("0", PlayerPrefs.GetString("SleepBunasGold"));

		// 二度目はすぐ。止まっている間はフレームが走らず、3 秒ごとの保存が時刻を書き換えない
		Play.Run("pause");
		// The time is rewritten while paused, so the periodic save cannot replace it before
		// resume.
		PlayerPrefs.SetString("SleepBunasTime", HoursAgo(2));
		Play.Wait(5);
		Play.Run("resume");
		Play.Wait(0.2f);
		Play.Click("SleepBunasButton");
		Assert.Null(Game.Find("TyutorealWindow"));
		Assert.Equal(gold * 2, GlobalParam.haveGold);
		Assert.Equal(GlobalParam.haveGold.ToString(), PlayerPrefs.GetString("HaveGold"));
	}

	// ステージ 9 に届くまでは出ない
	[Fact]
	public void IdleRewardNeedsStageNine()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("GiftMissonProgress8", 8));
		PlayerPrefs.SetString("SleepBunasTime", HoursAgo(10));
		Play.Run("pause");
		Play.Run("resume");
		Play.Wait(0.2f);
		Assert.Null(Game.Find("SleepBunasButton"));
		Assert.Equal("0", PlayerPrefs.GetString("SleepBunasGold"));
	}

	// 3 分を 1 と数え、720 を越えた分は 1/10、6000 で止まる
	[Fact]
	public void IdleRewardIsCapped()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("GiftMissonProgress8", 9));
		// This is the reward for one block at full rate, used to turn later rewards back into
		// block counts.
		double perBlock = Blocks(720) / 720;
		Assert.True(perBlock > 0);
		Assert.Equal(100, Blocks(100) / perBlock, 6);
		// 1720 blocks give 720 + (1720 - 720) / 10 = 820.
		Assert.Equal(720 + 100, Blocks(1720) / perBlock, 6);
		// 6000 blocks give 720 + 5280 / 10 = 1248. 8000 blocks give the same, because counting
		// stops at 6000.
		Assert.Equal(720 + 528, Blocks(6000) / perBlock, 6);
		Assert.Equal(720 + 528, Blocks(8000) / perBlock, 6);
	}

	// blocks * 3 分前から戻ったときの報酬
	static double Blocks(int blocks)
	{
		PlayerPrefs.SetString("SleepBunasGold", "0");
		// The extra minute keeps the elapsed time above blocks * 3 minutes and below the next
		// block, even with the few milliseconds that pass before the check.
		PlayerPrefs.SetString("SleepBunasTime", DateTime.Now.AddMinutes(-blocks * 3 - 1).Ticks.ToString());
		// SendMessage runs the check at once, with no frame in between.
		Play.Setting.gameControoler.gameObject.SendMessage("ChackSleepBunas");
		return double.Parse(PlayerPrefs.GetString("SleepBunasGold"));
	}
}
