/*
 * Opens the unit window from the menu and checks several purchases. Level-ups use the saved buy
 * count and gold is saved as a string, while skills can be learned only once a level is reached.
 * The armour list shows owned pieces and can equip them. Stat effects on GlobalParam.abirtyBunas
 * and player ATK are read after the window closes.
 */
using UnityEngine;
using Xunit;

// ユニットのウィンドウ: レベルアップ、購入数、スキル、防具
public class UnitWindowTests
{
	static void OpenUnitWindow()
	{
		// English is set first because the asserted labels are English.
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
	}

	// 保存した x10 でレベルアップ: 札の値段だけゴールドが減り、閉じると札の言った分だけ攻撃力が上がる
	[Fact]
	public void LevelUpSpendsGoldAndRaisesAtkAsThePlateSaid()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetString("HaveGold", "100000");
			PlayerPrefs.SetInt("playerLevelUpTime", 10);
		});
		OpenUnitWindow();
		// The saved buy count of 10 drives both the button text and the plate text.
		Assert.Equal("Buy x10", Play.Get<UILabel>("BuyCountLabel").text);
		Assert.Equal("Level Up x10", Play.Get<UILabel>("LevelUpPlate/BuyText").text);
		// The price and the promised gain are read before buying so they can be compared after.
		double price = double.Parse(Play.Get<UILabel>("LevelUpPlate/NeedGold").text);
		string gain = Play.Get<UILabel>("LevelUpPlate/Kouka").text;
		double atk = Play.Setting.playerControoler.ATK;

		Play.Click("LevelUpPlate/DoButton");
		// Ten levels are bought from 0; the label shows 11, so the shown level is the saved level
		// plus 1.
		Assert.Equal(10, PlayerPrefs.GetInt("unitLevel0"));
		Assert.Equal("11", Play.Get<UILabel>("UnitLevelLabel").text);
		Assert.Equal(100000 - price, GlobalParam.haveGold);
		Assert.Equal((100000 - price).ToString(), PlayerPrefs.GetString("HaveGold"));
		// Progress 4 counts the levels bought, stored as a string.
		Assert.Equal("10", PlayerPrefs.GetString("GiftMissonProgress4"));

		Play.Click("CloseUnitButton");
		Assert.Null(Game.Find("UnitWindow"));
		// The ATK difference, formatted with NumChangeString, must match the plate's promise
		// exactly.
		Assert.Equal(gain, "ATK +" + GlobalParam.NumChangeString(Play.Setting.playerControoler.ATK - atk));
	}

	// 足りないゴールドでは買えない (x1 の値段を見せる)
	[Fact]
	public void LevelUpNeedsTheGold()
	{
		// At level 99 with unseeded gold, the buy is refused and the plate shows x1, the default
		// count.
		Play.Dungeon(() => PlayerPrefs.SetInt("unitLevel0", 99));
		OpenUnitWindow();
		Assert.Equal("Level Up x1", Play.Get<UILabel>("LevelUpPlate/BuyText").text);
		Assert.Contains("disabled", Play.Run("click LevelUpPlate/DoButton"));
		Assert.Equal(99, PlayerPrefs.GetInt("unitLevel0"));
	}

	// スキル: レベル 5 で回転斬りを 50 ゴールドで覚える。レベル 15 のフレアはまだ
	[Fact]
	public void LearnsASkillOnceItsLevelIsReached()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetString("HaveGold", "1000");
			PlayerPrefs.SetInt("unitLevel0", 4);
		});
		OpenUnitWindow();
		// Saved level 4 shows as 5, which is enough for skill 0; skill 1 still shows its Lv. 15
		// requirement.
		Assert.Equal("Learn skill", Play.Get<UILabel>("SkillPlate0/Unlock").text);
		Assert.Equal("Unlock\nLv. 15", Play.Get<UILabel>("SkillPlate1/Unlock").text);
		Assert.Contains("disabled", Play.Run("click SkillPlate1/DoButton"));

		Play.Click("SkillPlate0/DoButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Abirty0"));
		// Learning costs 50 gold: 1000 becomes 950.
		Assert.Equal(950, GlobalParam.haveGold);
		Assert.Equal("Whirlslash Lv.1", Play.Get<UILabel>("SkillPlate0/SkillName").text);
		Assert.Equal("Upgrade", Play.Get<UILabel>("SkillPlate0/BuyText").text);
		// The locked skill's key is never written.
		Assert.False(PlayerPrefs.HasKey("Abirty1"));
	}

	// 防具: 持っている鎧だけが並び、着替えると閉じた後に能力が変わる
	[Fact]
	public void ArmourListShowsOwnedArmourAndEquips()
	{
		// Armour 1 is owned at level 2 alongside the starting armour 0.
		Play.Dungeon(() => PlayerPrefs.SetInt("ArmarLevel1", 2));
		OpenUnitWindow();
		// 籠手、ズボン、ブーツの一覧は各部位の最初の防具
		for (int k = 2; k <= 4; k++)
		{
			Play.Click("ArmerButton" + k);
			// Each slot's list starts at plate (k - 1) * 8, so slots 2, 3 and 4 start at plates 8,
			// 16 and 24.
			Assert.NotNull(Game.Find("ItemPlate" + (k - 1) * 8));
			Play.Click("CloseItemButton");
		}
		Play.Click("ArmerButton1");
		Assert.Equal("Armor", Play.Get<UILabel>("ItemTitleLabel").text);
		Assert.NotNull(Game.Find("ItemPlate0"));
		Assert.NotNull(Game.Find("ItemPlate1"));
		// The body list holds only plates 0 and 1; plate 24 belongs to another slot.
		Assert.Null(Game.Find("ItemPlate2"));
		Assert.Null(Game.Find("ItemPlate24"));
		Assert.Equal("Equipped", Play.Get<UILabel>("ItemPlate0/Equip").text);
		Assert.Null(Game.Find("ItemPlate1/Equip"));
		Assert.Equal("Lv.2", Play.Get<UILabel>("ItemPlate1/Level").text);
		// 鎧 0 のカウンターダメージ 10%
		Assert.Equal(10, GlobalParam.abirtyBunas[14]);
		double atkUp = GlobalParam.abirtyBunas[11];
		double atk = Play.Setting.playerControoler.ATK;

		Play.Click("ItemPlate1/EquipButton");
		Assert.Equal(1, PlayerPrefs.GetInt("QuipedArmer2_0"));
		Assert.Equal("Equipped", Play.Get<UILabel>("ItemPlate1/Equip").text);
		Assert.Null(Game.Find("ItemPlate0/Equip"));
		Play.Click("CloseItemButton");
		Play.Click("CloseUnitButton");
		// 鎧 1 の Lv.2: カウンターダメージ 23 + 23、攻撃力 3 + 3 (鎧 0 は 4)
		Assert.Equal(46, GlobalParam.abirtyBunas[14]);
		// ATK bonus 11 changes from armour 0's 4 to 3 + 3 for armour 1 at Lv.2, a net gain of 2.
		Assert.Equal(atkUp + 2, GlobalParam.abirtyBunas[11]);
		Assert.True(Play.Setting.playerControoler.ATK > atk);
	}
}
