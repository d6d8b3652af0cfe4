/*
 * Drives the pet window from the menu: a level-up paid in gold that unlocks pet ability 0 at level
 * 25, the two tabs, and renaming through the "type" command. The saved level is one below the
 * level shown, so PetLevel0 23 appears as 24.
 */
using UnityEngine;
using Xunit;

// ペットのウィンドウ: ゴールドでレベルアップ、タブ、名前
public class PetWindowTests
{
	[Fact]
	public void LevelsUpSwitchesTabsAndNamesThePet()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetString("HaveGold", "100000");
			PlayerPrefs.SetInt("PetLevel0", 23);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("PetButton");
		Assert.Equal("24", Play.Get<UILabel>("PetLevelLabel").text);
		Assert.Equal("Level Up Lv.24", Play.Get<UILabel>("petLevelUPSkillPlate/SkillName").text);
		Assert.NotNull(Game.Find("PetPlate0"));
		Assert.Equal("Unlock\nLv. 25", Play.Get<UILabel>("PetPlate0/Unlock").text);
		// The price is read from the label, so the gold check below doesn't depend on how the
		// price is worked out.
		double price = double.Parse(Play.Get<UILabel>("petLevelUPSkillPlate/GoldObj/NeedGold").text);
		string atk = Play.Get<UILabel>("PetATKLabel").text;

		// レベル 25 で能力 0 が解ける
		Play.Click("petLevelUPSkillPlate/DoButton");
		// The key becomes 24 while the label shows 25, keeping the offset of one.
		Assert.Equal(24, PlayerPrefs.GetInt("PetLevel0"));
		Assert.Equal("25", Play.Get<UILabel>("PetLevelLabel").text);
		// 100000 minus the price read from the label must be exactly the gold left.
		Assert.Equal(100000 - price, GlobalParam.haveGold);
		Assert.NotEqual(atk, Play.Get<UILabel>("PetATKLabel").text);
		// Mission 5's progress is saved as the string "1".
		Assert.Equal("1", PlayerPrefs.GetString("GiftMissonProgress5"));
		Assert.Equal("Unlocked", Play.Get<UILabel>("PetPlate0/Unlock").text);
		Assert.True(PlayerPrefs.HasKey("PetAbirty0"));

		// タブ 2: 解けた能力だけ、レベルアップの札はない
		Play.Click("PetTab2Button");
		Assert.NotNull(Game.Find("PetPlate0"));
		Assert.Null(Game.Find("PetPlate1"));
		Assert.Null(Game.Find("petLevelUPSkillPlate"));
		Play.Click("PetTab1Button");
		Assert.Null(Game.Find("PetPlate0"));
		Assert.NotNull(Game.Find("PetPlate1"));
		Assert.NotNull(Game.Find("petLevelUPSkillPlate"));

		// 名前は 16 文字まで
		Play.Click("PetNameButton");
		// Run returns an empty string when the typed name is accepted.
		Assert.Equal("", Play.Run("type Rex"));
		Assert.Equal("Rex", Play.Get<UILabel>("PetNameLabel").text);
		Assert.Equal("Rex", PlayerPrefs.GetString("PetName0"));
		Play.Click("PetNameButton");
		// Seventeen letters are refused and the name stays Rex; the sixteen letters that follow
		// are accepted.
		Play.Run("type ABCDEFGHIJKLMNOPQ");
		Assert.Equal("Rex", Play.Get<UILabel>("PetNameLabel").text);
		Play.Click("PetNameButton");
		Play.Run("type ABCDEFGHIJKLMNOP");
		Assert.Equal("ABCDEFGHIJKLMNOP", PlayerPrefs.GetString("PetName0"));

		Play.Click("ClosePetButton");
		Assert.Null(Game.Find("PetWindow"));
	}
}
