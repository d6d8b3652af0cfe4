/*
 * Drives the weapon window and its ability plates, paid in gems. It covers level-ups, evolution to
 * the next weapon when every ability is mastered at the last level, the alert shown otherwise, and
 * the uncapped final weapon. Master seeds the state just before evolution. MasterCount0 holds the
 * number of abilities at 5, and gems are saved as a string in HaveGem and mirrored in
 * GlobalParam.haveGem.
 */
using UnityEngine;
using Xunit;

// 武器のウィンドウ: レベルアップ、能力、進化、注意
public class WeaponTests
{
	static void OpenWeaponWindow()
	{
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("WeaponButton");
	}

	// 能力 0-2 を最大に (能力 2 は max 以下にもできる)
	static void Master(int last)
	{
		// Called inside the Play.Dungeon callback, so the values are in place before the window
		// reads them.
		PlayerPrefs.SetString("HaveGem", "100000");
		PlayerPrefs.SetInt("WeapnLevel0", 9);
		PlayerPrefs.SetInt("WeaponAbirty0", 5);
		PlayerPrefs.SetInt("WeaponAbirty1", 5);
		// Passing 5 masters all three abilities; passing 4 leaves ability 2 one step short.
		PlayerPrefs.SetInt("WeaponAbirty2", last);
	}

	// ジェムでレベルを上げ、能力を覚え、閉じると能力が効く
	[Fact]
	public void LevelsUpWithGemsAndLearnsAnAbility()
	{
		Play.Dungeon(() => PlayerPrefs.SetString("HaveGem", "1000"));
		OpenWeaponWindow();
		Assert.Equal("Rusted Giant Sword", Play.Get<UILabel>("WeaponNameLabel").text);
		Assert.Equal("1", Play.Get<UILabel>("WeaponLevelLabel").text);
		// The first level costs 15 gems: 1000 becomes 985.
		Assert.Equal("15", Play.Get<UILabel>("WeaponLevelUPSkillPlate/NeedGem").text);

		Play.Click("WeaponLevelUPSkillPlate/DoButton");
		Assert.Equal(1, PlayerPrefs.GetInt("WeapnLevel0"));
		Assert.Equal(985, GlobalParam.haveGem);
		Assert.Equal("985", PlayerPrefs.GetString("HaveGem"));
		Assert.Equal("2", Play.Get<UILabel>("WeaponLevelLabel").text);
		Assert.Equal("1", PlayerPrefs.GetString("GiftMissonProgress6"));

		// 能力 2 はレベル 5 から
		Assert.Contains("disabled", Play.Run("click WeaponPlate2/DoButton"));
		Assert.Equal("Unlock", Play.Get<UILabel>("WeaponPlate0/Unlock").text);
		double normal = GlobalParam.abirtyBunas[38];
		// Unlocking ability 0 costs 20 gems (985 to 965), and the next level is shown at 50.
		Play.Click("WeaponPlate0/DoButton");
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponAbirty0"));
		Assert.Equal(965, GlobalParam.haveGem);
		Assert.Equal("Upgrade", Play.Get<UILabel>("WeaponPlate0/BuyText").text);
		Assert.Equal("50", Play.Get<UILabel>("WeaponPlate0/NeedGem").text);

		Play.Click("CloseWeaponButton");
		Assert.Null(Game.Find("WeaponWindow"));
		// 通常攻撃ダメージ +50%
		Assert.Equal(normal + 50, GlobalParam.abirtyBunas[38]);
	}

	// 最後のレベルで全能力をマスターしていれば進化: 次の武器、レベル 1、値を引き継ぐ
	[Fact]
	public void EvolvesWhenAllAbilitiesAreMastered()
	{
		Play.Dungeon(() => Master(5));
		OpenWeaponWindow();
		Assert.Equal(3, PlayerPrefs.GetInt("MasterCount0"));
		Assert.StartsWith("Evolution", Play.Get<UILabel>("WeaponLevelUPSkillPlate/Unlock").text);
		// Evolution costs 300 gems: 100000 becomes 99700.
		Assert.Equal("300", Play.Get<UILabel>("WeaponLevelUPSkillPlate/NeedGem").text);
		// もう一度開いても数え直さない
		Play.Click("CloseWeaponButton");
		Play.Click("WeaponButton");
		// Reopening keeps 3, so abilities are not counted twice.
		Assert.Equal(3, PlayerPrefs.GetInt("MasterCount0"));

		Play.Click("WeaponLevelUPSkillPlate/DoButton");
		Assert.Equal(99700, GlobalParam.haveGem);
		// Evolution moves to weapon 1, equips it, deletes the saved level so it restarts at 1, and
		// counts in progress 10.
		Assert.Equal(1, PlayerPrefs.GetInt("WeponNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("QuipedArmer6_0"));
		Assert.False(PlayerPrefs.HasKey("WeapnLevel0"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress10"));
		// 能力 0 (通常攻撃 50 + 50 * 4) を引き継ぐ
		Assert.Equal(250, PlayerPrefs.GetInt("MasterAbrtyiNum38"));

		// Labels show the new weapon only after the evolution effect ends.
		Play.Wait(1.6f);
		Assert.Equal("Broad Sword", Play.Get<UILabel>("WeaponNameLabel").text);
		Assert.Equal("1", Play.Get<UILabel>("WeaponLevelLabel").text);
		// The new weapon's plates start at 3, and plate 0 is gone.
		Assert.Null(Game.Find("WeaponPlate0"));
		Assert.NotNull(Game.Find("WeaponPlate3"));
		Assert.NotNull(Game.Find("WeaponPlate6"));
		Assert.Equal("Upgrade", Play.Get<UILabel>("WeaponPlate3/BuyText").text);
	}

	// 進化の値段に足りないジェムでは押せない
	[Fact]
	public void EvolutionNeedsItsGems()
	{
		Play.Dungeon(() => {
			Master(5);
			PlayerPrefs.SetString("HaveGem", "299");
		});
		OpenWeaponWindow();
		Assert.Contains("disabled", Play.Run("click WeaponLevelUPSkillPlate/DoButton"));
	}

	// 一つでもマスターしていなければ注意が出て、進化しない
	[Fact]
	public void AlertsWhenNotAllAbilitiesAreMastered()
	{
		Play.Dungeon(() => Master(4));
		OpenWeaponWindow();
		Assert.Equal(2, PlayerPrefs.GetInt("MasterCount0"));
		Play.Click("WeaponLevelUPSkillPlate/DoButton");
		Assert.True(Play.Shows("To upgrade a weapon, you need to master all the weapon's abilities."));
		// The alert hides the weapon object; no gems are spent and the weapon is unchanged.
		Assert.False(Play.Setting.gameControoler.weaponObj.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("WeponNum"));
		Assert.Equal(100000, GlobalParam.haveGem);
		// 注意の間は札が効かない
		Play.Click("WeaponPlate2/DoButton");
		Assert.Equal(4, PlayerPrefs.GetInt("WeaponAbirty2"));

		Play.Click("ArratCloseButton");
		Assert.Null(Game.Find("ArratWindow"));
		Assert.True(Play.Setting.gameControoler.weaponObj.activeSelf);
		Play.Click("WeaponPlate2/DoButton");
		Assert.Equal(5, PlayerPrefs.GetInt("WeaponAbirty2"));
	}

	// 最後の武器にはレベルの上限がない
	[Fact]
	public void LastWeaponHasNoLevelCap()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetString("HaveGem", "1000000");
			PlayerPrefs.SetInt("WeponNum", 10);
			PlayerPrefs.SetInt("QuipedArmer6_0", 10);
			PlayerPrefs.SetInt("WeapnLevel0", 80);
			PlayerPrefs.SetInt("WeaponAbirty70", 1);
		});
		OpenWeaponWindow();
		Assert.Equal("Emperor's Giant Sword", Play.Get<UILabel>("WeaponNameLabel").text);
		// 全ゴールド (種類 5) は 100 分の 1 で表す
		Assert.Equal("+20%", Play.Get<UILabel>("WeaponPlate70/Kouka").text);
		// With no Unlock label shown, no evolution is offered, so the click raises level 80 to 81
		// and no alert appears.
		Assert.Null(Game.Find("WeaponLevelUPSkillPlate/Unlock"));
		Play.Click("WeaponLevelUPSkillPlate/DoButton");
		Assert.Equal(81, PlayerPrefs.GetInt("WeapnLevel0"));
		Assert.Null(Game.Find("ArratWindow"));
	}
}
