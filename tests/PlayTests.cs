/*
 * Plays whole game flows: the new-game tutorials, the weapon and stage tutorials, boost, auto
 * attack, fairies with their video offers, the review prompt, sharing and a restart. Helpers read
 * tutorial text and hand markers through Game.Find and wait for pauses and fairies in bounded
 * loops. CatchFairy replays the game's random draws to pick a seed that gives the wanted fairy
 * outcome. Console output is captured where the game reports an outside action only by printing
 * it.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// チュートリアル、ブースト、自動攻撃、妖精と動画、レビュー、共有、セーブ
public class PlayTests
{
	// 表示中のチュートリアルの文 (なければ null)
	static string Lesson
	{
		get
		{
			GameObject text = Game.Find("TyutorealText");
			// Returns null when no tutorial text object exists, which the loops below use to tell
			// whether a lesson is showing.
			return text == null ? null : text.GetComponent<UILabel>().text;
		}
	}

	/// <summary>
	/// Hand i is present only while tutorial marker i exists.
	/// </summary>
	static bool Hand(int i) { return Game.Find("TyutorealHand" + i) != null; }

	// 文を最後まで送る
	static void ReadLesson()
	{
		// At most 5 clicks; the assert catches a lesson that never closes.
		for (int i = 0; i < 5 && Lesson != null; i++) Play.Click("TyutorealWindow");
		Assert.Null(Lesson);
	}

	static void AwaitPause()
	{
		// Polls up to 200 × 0.05 = 10 seconds for timeScale to reach 0, the pause the attack
		// tutorials wait in.
		for (int i = 0; i < 200 && Time.timeScale != 0; i++) Play.Wait(0.05f);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void NewGameTutorialsLeadTheFirstBattles()
	{
		Play.Dungeon(null, true);
		Play.Wait(1);
		// 0: 最初の戦闘。表示中はタップが効かない
		Assert.StartsWith("Tap the screen", Lesson);
		Play.Run("tap");
		// A tap while the lesson is showing isn't counted.
		Assert.Equal(0, GlobalParam.tapCount);
		ReadLesson();
		Assert.True(Hand(0));
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg0"));
		// 1: 2 匹目を倒すとメニューとレベルアップへ
		for (int i = 0; i < 30 && Lesson == null; i++) Play.Run("tap");
		Assert.Equal("2", PlayerPrefs.GetString("GiftMissonProgress1"));
		Assert.StartsWith("You have collected some gold", Lesson);
		ReadLesson();
		Assert.True(Hand(1) && Hand(2) && Hand(3));
		// Three seconds later hand 0 is gone, while hands 1 to 3 stay until the level-up.
		Play.Wait(3);
		Assert.False(Hand(0));
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
		Play.Click("LevelUpPlate/DoButton");
		// Buying one level through LevelUpPlate saves unitLevel0 as 1 and removes hands 1 to 3.
		Assert.Equal(1, PlayerPrefs.GetInt("unitLevel0"));
		Assert.False(Hand(1) || Hand(2) || Hand(3));
		Play.Click("CloseUnitButton");
		Play.Click("CloseMenuButton");
		Play.Wait(1);

		// 2: レベル 1 で最初の攻撃 (赤)。止まったままスワイプを待つ
		AwaitPause();
		Assert.StartsWith("A monster is attacking!", Lesson);
		ReadLesson();
		Assert.True(Hand(4));
		Play.Wait(1);
		// One second of waiting doesn't resume the game; only the swipe does.
		Assert.Equal(0f, Time.timeScale);
		// Waits 800 ms of wall-clock time, unlike Play.Wait, before swiping.
		Thread.Sleep(800);
		Play.Run("swipe left");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hand(4));
		Assert.False(GlobalParam.openMenuButtonFlg);
		Assert.Equal(1, PlayerPrefs.GetInt("counterTyutoreal1"));
		// 3: 赤の練習を終えると青 (回避)
		PlayerPrefs.SetInt("counterTyutoreal1", 3);
		AwaitPause();
		Assert.True(GlobalParam.voidAttackFlg);
		Assert.StartsWith("A blue attack is coming!", Lesson);
		ReadLesson();
		Assert.True(Hand(5));
		Thread.Sleep(800);
		Play.Run("swipe down");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Hand(5));
		Assert.Equal(1, PlayerPrefs.GetInt("counterTyutoreal2"));
	}

	[Fact]
	public void FifteenGemsTeachAndUnlockTheWeapon()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("TrainingTyutorealFlg4", 0);
			// Gems start one short of the 15 in the test name, and the taps below earn the rest.
			PlayerPrefs.SetString("HaveGem", "14");
			PlayerPrefs.SetInt("MasterAbrtyiNum21", 10000);
		});
		Play.Click("MenuOpenButton");
		Assert.Equal("button WeaponButton is disabled", Play.Run("click WeaponButton"));
		Play.Click("CloseMenuButton");
		Play.Wait(1);
		// At most 20 taps until the magic stone lesson appears.
		for (int i = 0; i < 20 && Lesson == null; i++) Play.Run("tap");
		Assert.StartsWith("You have collected magic stones", Lesson);
		ReadLesson();
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg4"));
		// Hands 1, 6 and 7 point the way through the menu to the weapon. Hand 6 is gone once the
		// weapon window opens.
		Assert.True(Hand(1) && Hand(6) && Hand(7));
		Play.Click("MenuOpenButton");
		Play.Click("WeaponButton");
		Assert.NotNull(Game.Find("WeaponWindow"));
		Assert.False(Hand(6));
	}

	// 2 面から自動攻撃
	[Fact]
	public void StageTutorialsUnlockWhatTheyAnnounce()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("TrainingTyutorealFlg6", 0);
			PlayerPrefs.SetInt("ClearDansion", 0);
			PlayerPrefs.SetString("GetLoginBunasTime", DateTime.Now.Ticks.ToString());
		});
		UIButton locked = Play.Setting.gameControoler.autoButton;
		// Before the lesson, the auto button is disabled or hidden.
		Assert.False(locked.enabled && locked.gameObject.activeSelf);
		Play.Wait(1);
		Assert.NotNull(Lesson);
		ReadLesson();
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg6"));
		Play.Click("AutoButton");
		Assert.Equal(1, PlayerPrefs.GetInt("AutoFlg"));
	}

	[Fact]
	public void BoostSpeedsTheGameUpAndBackDown()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("GiftMissonProgress9", 1);
			PlayerPrefs.SetFloat("BurstTime", 60f);
		});
		// 60 seconds shows as 01:00. Pressing sets timeScale to 2.5 and starts the countdown.
		Assert.Equal("Boost\n01:00", Play.Get<UILabel>("BurstButtonLabel").text);
		Play.Click("BurstButton");
		Assert.Equal(2.5f, Time.timeScale);
		// The "00:5" prefix accepts any second in the fifties.
		Assert.StartsWith("Boost ON\n00:5", Play.Get<UILabel>("BurstButtonLabel").text);
		Play.Wait(2);
		Assert.True(GlobalParam.burstTime < 59);
		Play.Click("BurstButton");
		Assert.Equal(1f, Time.timeScale);
		// Turning it off keeps the time left, which still shows in the fifties.
		Assert.StartsWith("Boost\n00:5", Play.Get<UILabel>("BurstButtonLabel").text);
	}

	[Fact]
	public void BoostRunsOutThenRechargesEvery20Seconds()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("GiftMissonProgress9", 1);
			PlayerPrefs.SetFloat("BurstTime", 2f);
		});
		Play.Click("BurstButton");
		// A 2-second boost runs out within the 1.5-second wait. timeScale returns to 1 and
		// burstTime stops at 0.
		Play.Wait(1.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, GlobalParam.burstTime);
		Assert.Equal("button BurstButton is disabled", Play.Run("click BurstButton"));
		// 20.5 seconds later one second of boost has come back.
		Play.Wait(20.5f);
		Assert.Equal(1f, GlobalParam.burstTime);
		// 00:01 で押すとすぐ尽き、また 20 秒ごとに回復する
		Play.Click("BurstButton");
		// Pressed at 00:01, the boost empties at once: the label reads 00:00 and the button is
		// disabled again.
		Assert.Equal("Boost\n00:00", Play.Get<UILabel>("BurstButtonLabel").text);
		Assert.Equal("button BurstButton is disabled", Play.Run("click BurstButton"));
		Play.Wait(20.5f);
		Assert.Equal(1f, GlobalParam.burstTime);
		// Another 20 seconds adds one more second, for 2 in all.
		Play.Wait(20f);
		Assert.Equal(2f, GlobalParam.burstTime);
		Play.Click("BurstButton");
		Assert.Equal(2.5f, Time.timeScale);
	}

	[Fact]
	public void BoostIsHiddenUntilItsMission()
	{
		Play.Dungeon();
		// GiftMissonProgress9 isn't set here, while the boost tests above set it to 1.
		Assert.Null(Game.Find("BurstButton"));
	}

	// 生きている敵の HP の合計
	internal static double EnemyHP()
	{
		double hp = 0;
		foreach (EnemyControoler e in Play.Setting.enemyControoler)
			if (e != null && !e.deadFlg) hp += e.HP;
		return hp;
	}

	// 数えたタップ (保存済みと未保存)
	static long Taps() { return long.Parse(PlayerPrefs.GetString("GiftMissonProgress0")) + GlobalParam.tapCount; }

	[Fact]
	public void AutoAttackTapsWithoutInput()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("EnemyAttackFlg", 1));
		Play.Click("AutoButton");
		Assert.Equal("Auto Attack\nON", Play.Get<UILabel>("AutoButtonLabel").text);
		Assert.Equal(1, PlayerPrefs.GetInt("AutoFlg"));
		Play.Wait(3.5f);
		// More than the seeded 10 means auto taps were saved.
		Assert.True(long.Parse(PlayerPrefs.GetString("GiftMissonProgress0")) > 10);
		Assert.True(int.Parse(PlayerPrefs.GetString("GiftMissonProgress1")) > 0);
		// もう一度起動しても続く
		Play.Restart();
		Assert.Equal("Auto Attack\nON", Play.Get<UILabel>("AutoButtonLabel").text);
		Play.Wait(1.5f);
		Assert.True(GlobalParam.tapCount > 0);
		// 止める
		Play.Click("AutoButton");
		Assert.Equal("Auto Attack\nOFF", Play.Get<UILabel>("AutoButtonLabel").text);
		// Waits a second before taking the baseline, so only the 3.5 seconds after it must show no
		// new taps.
		Play.Wait(1);
		long taps = Taps();
		Play.Wait(3.5f);
		Assert.Equal(taps, Taps());
	}

	/*********************************
	 * 妖精と動画
	 *********************************/

	// 妖精が出るまで待つ (75-140 秒)
	static void AwaitFairy()
	{
		// 160 one-second waits cover the 75 to 140 second window.
		for (int i = 0; i < 160 && Game.Find("YouseiButton") == null; i++) Play.Wait(1);
		Assert.NotNull(Game.Find("YouseiButton"));
	}

	// 妖精を押す。offer なら動画の誘い (報酬 reward)、でなければすぐのゴールド
	static void CatchFairy(bool offer, int reward = 0)
	{
		// 押したときの乱数: 次の妖精の時間、誘うか (20% 未満)、報酬の種類
		int seed = 0;
		// Tries seeds until one gives the wanted outcome. For each seed it replays the draws in
		// order: the next fairy interval (discarded), the offer roll under 20, and, only for an
		// offer, a reward of 0 or 1. For example, a fairy with no offer needs a roll of 20 or
		// more. Reseeding before the click makes the game draw the same values, which holds only
		// if it draws in exactly this order.
		for (; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			UnityEngine.Random.Range(75, 140);
			bool asks = UnityEngine.Random.Range(0, 100) < 20;
			if (asks == offer && (!offer || UnityEngine.Random.Range(0, 2) == reward)) break;
		}
		UnityEngine.Random.InitState(seed);
		Play.Click("YouseiButton");
	}

	static void Fairies()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 4);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
			PlayerPrefs.SetString("GetLoginBunasTime", DateTime.Now.Ticks.ToString());
		});
		AwaitFairy();
	}

	static double NormalGold()
	{
		// Expected fairy gold: the default soul for the base enemy HP times 10, floored. The test
		// works it out again so it matches both the gold added and the info label.
		return Math.Floor(GetState.GetDefaltGetSoul(EnemyDataBuilder.EnemyBaseHP(), 0) * 10);
	}

	[Fact]
	public void FairyGivesGoldAtOnce()
	{
		Fairies();
		double gold = GlobalParam.haveGold;
		CatchFairy(false);
		Assert.Equal(gold + NormalGold(), GlobalParam.haveGold);
		Assert.True(Play.Shows("InfoLabel: Receive " + GlobalParam.NumChangeString(NormalGold()) + " Gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress7"));
		Play.Wait(0.5f);
		Assert.Null(Game.Find("YouseiButton"));
	}

	[Fact]
	public void VideoRewardsBoostDamageOrCounterForMinutes()
	{
		Fairies();
		CatchFairy(true, 0);
		// Reward 0 is the ATK offer, and reward 1 below is the auto counter.
		Assert.Contains("1.2x ATK for 60 minutes", Play.Get<UILabel>("YouseiText").text);
		Play.Click("AdMovieButton");
		Play.Wait(0.5f);
		Assert.True(PlayerPrefs.HasKey("DamageBurstTime"));
		double hp = EnemyHP();
		Play.Run("tap");
		// One tap must take at least 1.2 × ATK from the total enemy HP. The 1e-9 allows for
		// rounding in doubles.
		Assert.True(hp - EnemyHP() >= Play.Setting.playerControoler.ATK * 1.2 - 1e-9);

		AwaitFairy();
		CatchFairy(true, 1);
		Assert.Contains("auto counter for 10 minutes", Play.Get<UILabel>("YouseiText").text);
		Play.Click("AdMovieButton");
		Play.Wait(0.5f);
		Assert.True(PlayerPrefs.HasKey("AutoACounterTime"));
		Assert.True(GlobalParam.autoCounterFlg);
	}

	[Fact]
	public void VideoThatFailsToLoadOrIsDeclinedPaysNothing()
	{
		Fairies();
		double gold = GlobalParam.haveGold;
		CatchFairy(true);
		// Makes the next video load fail. The test then expects an alert, no loading object, and
		// the menu flag cleared.
		GoogleMobileAd.FailNextLoad = true;
		Play.Click("AdMovieButton");
		Play.Wait(0.5f);
		Assert.StartsWith("Unable to load video.", Play.Get<UILabel>("ArratText").text);
		Assert.Null(Game.Find("AdLoading"));
		Assert.False(GlobalParam.openMenuButtonFlg);
		Play.Click("ArratCloseButton");
		Assert.Null(Game.Find("ArratWindow"));

		AwaitFairy();
		CatchFairy(true);
		// Declining closes the window and clears the menu flag. Gold is unchanged across both
		// fairies, so neither paid anything.
		Play.Click("YouseiCloseButton");
		Assert.Null(Game.Find("YouseiWindow"));
		Assert.False(GlobalParam.openMenuButtonFlg);
		Play.Wait(1);
		Assert.Equal(gold, GlobalParam.haveGold);
	}

	/*********************************
	 * レビュー、共有、セーブ
	 *********************************/

	[Fact]
	public void ReviewPromptOpensOnceFromStage70()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 70);
			PlayerPrefs.SetString("GetLoginBunasTime", DateTime.Now.Ticks.ToString());
		});
		Assert.NotNull(Game.Find("ReviewWindow"));
		// The prompt shows on start at stage 70 and sets the menu flag.
		Assert.True(GlobalParam.openMenuButtonFlg);
		// Console output is redirected so the printed URL can be checked. The finally block
		// restores it even if the click fails.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Play.Click("ReviewButton");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("open url: https://play.google.com/", output.ToString());
		Assert.Null(Game.Find("ReviewWindow"));
		Assert.False(GlobalParam.openMenuButtonFlg);
		// After the restart the prompt doesn't return, so it opens only once.
		Play.Restart();
		Assert.Null(Game.Find("ReviewWindow"));
	}

	[Fact]
	public void ShareSendsAScreenshotAndText()
	{
		Play.Dungeon();
		Play.Click("MenuOpenButton");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Play.Click("ShareButton");
			Play.Wait(0.5f);
		}
		finally
		{
			Console.SetOut(console);
		}
		// Sharing writes image.png into the save directory and prints a share line with an 8x8
		// image.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "image.png")));
		Assert.Contains("share: ", output.ToString());
		Assert.Contains("(image 8x8)", output.ToString());
	}

	[Fact]
	public void RestartGoesOnWithTheSameGoldLevelAndStage()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("unitLevel0", 50);
			PlayerPrefs.SetInt("PreClearMissonID", 0);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		// Level 50 with three taps, the boss battle and one more tap, then a 6-second wait, is
		// expected to reach stage 2.
		for (int i = 0; i < 3; i++) Play.Run("tap");
		Play.Click("BossBattleButton");
		Play.Wait(1.5f);
		Play.Run("tap");
		Play.Wait(6);
		Assert.Equal("STAGE 2", Play.Get<UILabel>("StageLabel").text);
		// Gold, ATK and stage are read before Restart and must match after it, including the gold
		// label's formatting.
		double gold = GlobalParam.haveGold, atk = Play.Setting.playerControoler.ATK;
		Assert.True(gold > 0);
		Play.Restart();
		Assert.Equal(gold, GlobalParam.haveGold);
		Assert.Equal(atk, Play.Setting.playerControoler.ATK);
		Assert.Equal("STAGE 2", Play.Get<UILabel>("StageLabel").text);
		Assert.True(Play.Shows("GoldLabel: " + GlobalParam.NumChangeString(gold)));
	}
}
