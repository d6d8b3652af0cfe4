/*
 * Drives the settings window in a loaded dungeon and checks volume steps, toggles, help mode and
 * persistence across Play.Restart. Saved volumes are seeded through the callback given to
 * Play.Dungeon, so the labels first show 90 and 10. The long test relies on its order: the toggles
 * changed in its first half are checked after the restart and then switched back.
 */
using UnityEngine;
using Xunit;

// 設定: 音量、敵の攻撃、エフェクト、省電力、ヘルプ、音のスイッチ。次の起動でも残る
public class SettingTests
{
	static string Text(string name)
	{
		return Play.Get<UILabel>(name).text;
	}

	[Fact]
	public void SettingsChangeAndAreSaved()
	{
		Play.Dungeon(() => {
			// With a step of 10, two plus clicks from 90 test the upper clamp and two minus clicks
			// from 10 test the lower one.
			PlayerPrefs.SetFloat("BGMVol", 90);
			PlayerPrefs.SetFloat("SEVol", 10);
		});
		GlobalParam.langage = 1;
		Play.Click("SettingButton");
		Assert.Equal("90", Text("BGMVolLabel"));
		// 0..100 に収まる
		Play.Click("BGMVolPlusButton");
		Play.Click("BGMVolPlusButton");
		Assert.Equal("100", Text("BGMVolLabel"));
		// 90 + 10 + 10 would be 110; the clamp keeps 100 both on the label and in the saved float.
		Assert.Equal(100f, PlayerPrefs.GetFloat("BGMVol"));
		Play.Click("SEVolMinusButton");
		Play.Click("SEVolMinusButton");
		Assert.Equal("0", Text("SEVolLabel"));
		Assert.Equal(0f, Play.Setting.soundController.audio.volume);
		Play.Click("SEVolPlusButton");
		// One step up from 0 gives 10, which the audio source reads as 0.1, so the source volume
		// is the label value divided by 100.
		Assert.Equal(0.1f, Play.Setting.soundController.audio.volume, 4);

		Play.Click("EnemyAttackButton");
		Assert.Equal("OFF", Text("EnemyAttackLabel"));
		Assert.False(GlobalParam.enemyAttackFlg);
		Play.Click("EffectButton");
		Assert.Equal("OFF", Text("EffectLabel"));
		Assert.True(GlobalParam.lowEffectFlg);
		Play.Click("LowEnergyButton");
		Assert.Equal("ON", Text("LowEnergyLabel"));
		// Turning low energy ON sets vSyncCount to 0; switching it back later restores 1.
		Assert.Equal(0, QualitySettings.vSyncCount);
		Play.Click("SoundButton");
		Assert.False(GlobalParam.audioFlg);
		Assert.True(Play.Setting.soundController.audio.mute);
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));

		// ヘルプの間は他の設定が効かない
		Play.Click("HelpButton");
		Assert.StartsWith("Play Manual", Text("HelpText"));
		// While help is open, the minus click is ignored and the label stays at 100.
		Play.Click("BGMVolMinusButton");
		Assert.Equal("100", Text("BGMVolLabel"));
		Play.Click("HelpCloseButton");
		Assert.Null(Game.Find("HelpText"));
		Play.Click("CloseSettingButton");
		Assert.Null(Game.Find("SettingWindow"));
		Play.Click("MenuOpenButton");
		Assert.NotNull(Game.Find("MenuWindow"));

		// 次の起動
		Play.Restart();
		Assert.False(GlobalParam.enemyAttackFlg);
		Assert.True(GlobalParam.lowEffectFlg);
		Assert.False(GlobalParam.audioFlg);
		Play.Click("SettingButton");
		Assert.Equal("100", Text("BGMVolLabel"));
		// SE volume shows 10 because the last change before the restart was one step up from 0.
		Assert.Equal("10", Text("SEVolLabel"));
		Assert.Equal("OFF", Text("EnemyAttackLabel"));
		Assert.Equal("ON", Text("LowEnergyLabel"));
		// 元に戻す
		Play.Click("EnemyAttackButton");
		Play.Click("EffectButton");
		Play.Click("LowEnergyButton");
		Play.Click("SoundButton");
		Assert.True(GlobalParam.enemyAttackFlg);
		Assert.False(GlobalParam.lowEffectFlg);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
	}

	// メニューを開いている間は設定を開けない
	[Fact]
	public void SettingsDoNotOpenOverTheMenu()
	{
		Play.Dungeon();
		Play.Click("MenuOpenButton");
		// With the menu open, the settings button does nothing.
		Play.Click("SettingButton");
		Assert.Null(Game.Find("SettingWindow"));
	}

	// 設定で変えた音楽の音量は曲が替わっても残る (ボス戦の曲)
	[Fact]
	public void MusicVolumeStaysWhenTheMusicChanges()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("PreClearMissonID", 0);
			PlayerPrefs.SetFloat("BGMVol", 100);
		});
		Play.Click("SettingButton");
		Play.Click("BGMVolMinusButton");
		Play.Click("CloseSettingButton");
		Play.Click("BossBattleButton");
		Play.Wait(3);
		// One minus step from the seeded 100 gives 90, and the boss track that plays after the 3
		// second wait still uses 0.9.
		Assert.Equal(0.9f, Play.Setting.soundController.BGMObj.volume, 4);
	}
}
