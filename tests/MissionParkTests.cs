/*
 * Covers the mission list with its badge and gem rewards, perks bought with login-bonus points,
 * and the list of active effects in the unit window. Each test seeds progress keys before the game
 * starts and reads labels by object path such as "MissionPlate0/Progress". Most checks read both
 * GlobalParam and PlayerPrefs, so a value must be saved as well as shown.
 */
using UnityEngine;
using Xunit;

// ミッション、パーク、効果の一覧
public class MissionParkTests
{
	// バッジは届いた段の数。受け取るとジェムが入り、次の段へ進んでバッジが減る
	[Fact]
	public void MissionsPayReachedTiers()
	{
		Play.Dungeon(() => {
			// Mission 0's progress is a string, matching how Play.Dungeon seeds it and how the
			// tests read it back; the other missions use ints.
			PlayerPrefs.SetString("GiftMissonProgress0", "150");
			PlayerPrefs.SetInt("GiftMissonProgress3", 5);
			PlayerPrefs.SetInt("GiftMissonProgress8", 60);
			// 全段済みは数えない
			PlayerPrefs.SetInt("GiftMissonProgress11", 5000);
			PlayerPrefs.SetInt("GiftMissonClear11", 5);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		// Missions 0, 3 and 8 have reached a tier. Mission 11 is left out because its clear count
		// marks all of its tiers done.
		Assert.Equal("3", Play.Get<UILabel>("MissionBage").text);
		Play.Click("MissionButton");
		Assert.Equal("150 / 100", Play.Get<UILabel>("MissionPlate0/Progress").text);
		Assert.Equal("10 Gems", Play.Get<UILabel>("MissionPlate0/Reward").text);
		Assert.Equal("COMPLETE", Play.Get<UILabel>("MissionPlate11/Progress").text);
		// Mission 1 has no seeded progress, so its button is disabled. Mission 11 is complete, so
		// its button is disabled too.
		Assert.Contains("disabled", Play.Run("click MissionPlate1/GetButton"));
		Assert.Contains("disabled", Play.Run("click MissionPlate11/GetButton"));

		Play.Click("MissionPlate0/GetButton");
		Assert.Equal(10, GlobalParam.haveGem);
		Assert.Equal("10", PlayerPrefs.GetString("HaveGem"));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonClear0"));
		// After the claim, the goal moves from 100 to 5000 and the reward from 10 to 20 gems.
		// Progress of 150 is under the new goal, so the button disables.
		Assert.Equal("150 / 5000", Play.Get<UILabel>("MissionPlate0/Progress").text);
		Assert.Equal("20 Gems", Play.Get<UILabel>("MissionPlate0/Reward").text);
		Assert.Contains("disabled", Play.Run("click MissionPlate0/GetButton"));

		Play.Click("CloseMissionButton");
		// The badge is read again after the window closes and drops from 3 to 2.
		Assert.Equal("2", Play.Get<UILabel>("MissionBage").text);
	}

	// ログインボーナスの 25 ポイントでパークを買う: 5、10 と値上がりし、能力が上がる
	[Fact]
	public void PerksSpendLoginBonusPoints()
	{
		BunasTests.AfterLoginBonus();
		// ATK is read before buying, so the perk's effect shows up as an increase.
		double atk = Play.Setting.playerControoler.ATK;
		Play.Click("MenuOpenButton");
		Play.Click("ParkButton");
		Assert.Equal("Perk Points 25", Play.Get<UILabel>("ParkPointLabel").text);
		Assert.Equal("Attack Up Lv.0", Play.Get<UILabel>("ParkPlate0/Name").text);
		Assert.Equal("5", Play.Get<UILabel>("ParkPlate0/Cost").text);

		Play.Click("ParkPlate0/BuyButton");
		Assert.Equal("Perk Points 20", Play.Get<UILabel>("ParkPointLabel").text);
		Assert.Equal("Attack Up Lv.1", Play.Get<UILabel>("ParkPlate0/Name").text);
		Assert.Equal("10", Play.Get<UILabel>("ParkPlate0/Cost").text);
		// Perk 0 at level 1 puts 10 in abirtyBunas[0]. At level 2 the effects list below shows
		// +20%.
		Assert.Equal(10, GlobalParam.abirtyBunas[0]);
		Assert.True(Play.Setting.playerControoler.ATK > atk);
		Play.Click("ParkPlate0/BuyButton");
		// 25 - 5 - 10 = 10 points are left, which is less than the next cost of 15.
		Assert.Equal(10, PlayerPrefs.GetInt("ParkPoint"));
		Assert.Equal(2, PlayerPrefs.GetInt("ParkLevel0"));
		// 次は 15: 足りない
		Assert.Contains("disabled", Play.Run("click ParkPlate0/BuyButton"));

		Play.Click("CloseParkButton");
		Play.Click("UnitButton");
		Play.Click("AddEffectButton");
		Assert.Contains("ATK [ffee88]+20%[-]", Play.Get<UILabel>("AddEffectText").text);
	}

	// 効果の一覧: 働いている能力を一行ずつ。checkID の能力 (ボス戦闘時間など) は出さない
	[Fact]
	public void EffectsWindowListsActiveAbilities()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("PlayerSkill1", 2);
			PlayerPrefs.SetInt("ParkLevel2", 1);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("UnitButton");
		Play.Click("AddEffectButton");
		// Opening the effects window hides PlayerCamera, and the camera is checked again after the
		// window closes.
		Assert.Null(Game.Find("PlayerCamera"));
		string text = Play.Get<UILabel>("AddEffectText").text;
		Assert.Contains("Critical Attack Chance [ffee88]+0.5%[-]", text);
		Assert.Contains("Counter Attack Damage [ffee88]+10%[-]", text);
		// Slot 24 holds 6 but is the one ability left out of the list, so it is skipped in the
		// count below.
		Assert.Equal(6, GlobalParam.abirtyBunas[24]);
		Assert.DoesNotContain("Boss Battle Time", text);
		// Expected lines: one for each nonzero slot except 24. The split count and the check for
		// blank lines make the list exactly one line per ability.
		int shown = 0;
		for (int i = 0; i < GlobalParam.abirtyBunas.Length; i++)
			if (GlobalParam.abirtyBunas[i] != 0 && i != 24) shown++;
		Assert.Equal(shown, text.Split('\n').Length);
		Assert.DoesNotContain("\n\n", text);

		Play.Click("CloseAddEffectButton");
		Assert.Null(Game.Find("AddEffectWindow"));
		Assert.NotNull(Game.Find("PlayerCamera"));
		Play.Click("CloseUnitButton");
		Assert.Null(Game.Find("UnitWindow"));
	}
}
