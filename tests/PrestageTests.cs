/*
 * Walks through prestige from the unit window: the preview labels, the confirm dialog's No and
 * Yes, the reset after the flash, character creation and the return to the dungeon. Preview texts
 * are saved first and compared with the PlayerPrefs changes afterwards, so the test checks that
 * the preview matches what was paid out without knowing any formula. The other tests show the
 * plate locked at saved level 448 and the preview when no new skill point is due.
 */
using UnityEngine;
using Xunit;

// 転生: 予告どおりの報酬、レベルのリセット、キャラクター作成を経て再開のステージへ
public class PrestageTests
{
	static string Text(string name)
	{
		return Play.Get<UILabel>(name).text;
	}

	[Fact]
	public void PrestigeGivesThePreviewedRewardsAndRestarts()
	{
		Play.Dungeon(() => {
			// 449 makes the plate usable, while 448 in the next test keeps it locked behind "Lv.
			// 450".
			PlayerPrefs.SetInt("unitLevel0", 449);
			PlayerPrefs.SetInt("ClearDansion", 100);
			PlayerPrefs.SetInt("ReviewWindow", 1);
			PlayerPrefs.SetInt("PetLevel0", 30);
			PlayerPrefs.SetInt("Abirty0", 3);
			PlayerPrefs.SetString("HaveGold", "5000");
			PlayerPrefs.SetString("HaveGem", "7");
			PlayerPrefs.SetInt("HaveTorejyar", 1);
			PlayerPrefs.SetInt("QuipedArmer0_0", 3);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
		Play.Click("PrestagePlate/DoButton");
		Assert.Null(Game.Find("UnitWindow"));
		string gem = Text("PrestageGemLabel");
		string boxes = Text("PrestageTorejyarLabel");
		string points = Text("PrestageSkillPointLabel");
		string stage = Text("PrestageNextStageLabel");
		// Clearing 100 gives 15 as the next stage, and ClearDansion is set to 15 after the flash.
		Assert.Equal("15", stage);
		Assert.Equal("Earn the next skill point by clearing Stage 125", Text("PrestageSkillPointNabiLabel"));
		// 止める: 何も変わらない
		Play.Click("PrestageButton");
		Assert.Equal("Are you sure you want to prestige?", Text("JugeText"));
		Play.Click("JugeNoButton");
		Assert.Null(Game.Find("JugeWindow"));
		Play.Click("PrestageButton");
		Play.Click("JugeYesButton");
		Assert.NotNull(Game.Find("FlashEff"));
		// Nothing is saved when Yes is pressed; ClearDansion is still 100 until the flash ends.
		Assert.Equal(100, PlayerPrefs.GetInt("ClearDansion"));

		// 光の後に報酬とリセット、キャラクター作成へ
		Play.Wait(3.1f);
		Assert.Equal("UnitBuildSean", Application.loadedLevelName);
		// The gem and box labels show only what was added to the seeded 7 gems and 1 box. The
		// skill points are compared directly because none were seeded.
		Assert.Equal(gem, "x" + GlobalParam.NumChangeString(double.Parse(PlayerPrefs.GetString("HaveGem")) - 7));
		Assert.Equal(boxes, "x" + (PlayerPrefs.GetInt("HaveTorejyar") - 1));
		Assert.Equal(points, "x" + PlayerPrefs.GetInt("PlayerSkillPoint"));
		Assert.Equal(15, PlayerPrefs.GetInt("ClearDansion"));
		// The cleared stage 100 is kept as PreStageNum, the record that the third test seeds as
		// 149.
		Assert.Equal(100, PlayerPrefs.GetInt("PreStageNum"));
		Assert.Equal(20, PlayerPrefs.GetInt("PrestageBunasNum"));
		Assert.Equal("0", PlayerPrefs.GetString("HaveGold"));
		// Levels and abilities are removed rather than set to 0.
		Assert.False(PlayerPrefs.HasKey("unitLevel0"));
		Assert.False(PlayerPrefs.HasKey("PetLevel0"));
		Assert.False(PlayerPrefs.HasKey("Abirty0"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress9"));

		Assert.NotNull(Game.Find("CharaChangeWindow"));
		Play.Click("CharaChangeYesButton");
		// 見た目は保存した顔の次から選ぶ
		Play.Click("FaceNextButton");
		// The seeded face is 3, and one press of next picks 4.
		Assert.Equal(4, PlayerPrefs.GetInt("QuipedArmer0_0"));
		Play.Click("OKButton");
		Play.Click("YesButton");
		Play.Wait(2.5f);
		Assert.Equal("Dungeon", Application.loadedLevelName);
		// After creation the dungeon shows stage 17 and gold stays 0.
		Assert.True(Play.Shows("STAGE 17"));
		Assert.Equal(0, GlobalParam.haveGold);
	}

	// 転生の札はレベル 450 から
	[Fact]
	public void PrestigePlateNeedsLevel450()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("unitLevel0", 448));
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
		Assert.Equal("Unlock\nLv. 450", Text("PrestagePlate/Unlock"));
		Assert.Contains("disabled", Play.Run("click PrestagePlate/DoButton"));
		Assert.Null(Game.Find("PrestageWindow"));
	}

	// 前回の記録 149 からでは点はなく、次の点は 175。ジェムのボーナス (ペットの 15%) も短く表す
	[Fact]
	public void PrestigeWithoutANewPoint()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("unitLevel0", 449);
			PlayerPrefs.SetInt("ClearDansion", 160);
			PlayerPrefs.SetInt("PreStageNum", 149);
			PlayerPrefs.SetInt("ReviewWindow", 1);
			PlayerPrefs.SetInt("PetLevel0", 1699);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
		Play.Click("PrestagePlate/DoButton");
		// The gem reward is shortened to 2.120K, with the pet bonus in parentheses.
		Assert.Equal("x2.120K(+276)", Text("PrestageGemLabel"));
		Assert.Equal("x3", Text("PrestageTorejyarLabel"));
		// No new point, since the next point needs stage 175 and only 160 is cleared.
		Assert.Equal("x0", Text("PrestageSkillPointLabel"));
		Assert.Equal("25", Text("PrestageNextStageLabel"));
		Assert.Equal("Earn the next skill point by clearing Stage 175", Text("PrestageSkillPointNabiLabel"));
	}
}
