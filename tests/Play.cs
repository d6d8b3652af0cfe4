/*
 * Starts the game on a new temporary save directory and drives it through Game's text commands.
 * Dungeon writes a save that is past the intro, runs the optional seed, saves, then starts the
 * game and waits half a second. This order lets seeded keys replace the defaults. Restart saves
 * and starts again on the same directory, and Setting finds the object tagged "Setting".
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// ゲームの状態は静的なので、テストは一つずつ走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// テストからゲームを遊ぶための道具
static class Play
{
	// テストの文は英語で書いてある (機械の LANG によらない)
	static Play()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
	}

	// 空のセーブ (最初の起動: 物語へ)
	public static void Fresh()
	{
		Game.Start(NewDir());
	}

	// 物語とキャラクター作成を終えたセーブ (ゲーム自身の GameDataInstance) でダンジョンから始める
	// seed はその後に PlayerPrefs を足す。tutorials が false ならチュートリアルは済ませておく
	public static void Dungeon(Action seed = null, bool tutorials = false)
	{
		string dir = NewDir();
		// The same directory goes to Game.Start below, and Restart reuses persistentDataPath to
		// start on this save again.
		Application.persistentDataPath = dir;
		Host.Reset();
		PlayerPrefs.SetInt("playerSex0", 0);
		PlayerPrefs.SetString("UnitName0", "Tester");
		// Runs after the name and sex keys are set and before the seed, so the seed can overwrite
		// anything it writes.
		GetState.GameDataInstance();
		PlayerPrefs.SetString("OpningEvenEndFlg", "trus");
		PlayerPrefs.SetInt("BagFix", 1);
		if (!tutorials)
		{
			// Flags 0 to 9 are set to 1, then flags 1 and 4 are raised to 2.
			for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("TrainingTyutorealFlg" + i, 1);
			PlayerPrefs.SetInt("TrainingTyutorealFlg1", 2);
			PlayerPrefs.SetInt("TrainingTyutorealFlg4", 2);
			PlayerPrefs.SetInt("counterTyutoreal1", 3);
			PlayerPrefs.SetInt("counterTyutoreal2", 3);
			PlayerPrefs.SetString("GiftMissonProgress0", "10");
		}
		if (seed != null) seed();
		// Saved before Start so the game loads the seeded values.
		PlayerPrefs.Save();
		Game.Start(dir);
		Game.Wait(0.5f);
	}

	// 同じセーブでもう一度起動する
	public static void Restart()
	{
		PlayerPrefs.Save();
		Game.Start(Application.persistentDataPath);
		Game.Wait(0.5f);
	}

	public static string Run(string line)
	{
		return Game.Run(line);
	}

	// ボタンを押す (押せなければ失敗)
	public static void Click(string name)
	{
		// Game.Run replies with an empty string on success. Any other reply, such as "button X is
		// disabled", fails the test.
		Assert.Equal("", Game.Run("click " + name));
	}

	public static void Wait(float seconds)
	{
		Game.Wait(seconds);
	}

	// 表示中のラベルにその文があるか
	public static bool Shows(string text)
	{
		return Game.Show().Contains(text);
	}

	public static T Get<T>(string name) where T : Component
	{
		// A missing object makes Find return null, and calling GetComponent on it throws.
		return Game.Find(name).GetComponent<T>();
	}

	public static SettingManerger Setting
	{
		get { return GameObject.FindWithTag("Setting").GetComponent<SettingManerger>(); }
	}

	static string NewDir()
	{
		// A new Guid for each call keeps runs from sharing a save.
		string dir = Path.Combine(Path.GetTempPath(), "dungeon-test", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}
}
