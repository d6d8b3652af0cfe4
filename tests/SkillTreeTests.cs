/*
 * Opens the player skill tree from the menu and checks the detail window. It covers unlocking a
 * node with skill points, the cost of the next level, the single accepted click during the unlock
 * effect, and locks that come from a stage or a prerequisite node. Node levels live in
 * PlayerSkill<n> and the point balance in PlayerSkillPoint.
 */
using UnityEngine;
using Xunit;

// スキルツリー: 節を開き、スキルポイントで解放し、レベルを見せる
public class SkillTreeTests
{
	static void OpenNode(int id)
	{
		// Opening a node must bring up the detail window before any of its labels are read.
		Play.Click("PlayerSkillIcon" + id);
		Assert.NotNull(Game.Find("SkillDetealWindow"));
	}

	[Fact]
	public void UnlocksANodeWithSkillPoints()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("PlayerSkillPoint", 3);
			PlayerPrefs.SetInt("PlayerSkill5", 3);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("PlayerSkillButton");
		// A locked node shows no level label on its icon.
		Assert.Null(Game.Find("PlayerSkillIcon0/Level"));
		OpenNode(0);
		Assert.Equal("3", Play.Get<UILabel>("SkillPoint").text);
		Assert.Equal("1", Play.Get<UILabel>("NeedSkillPoint").text);
		Assert.Equal("Unlock", Play.Get<UILabel>("SkillUnlockButtonLabel").text);

		Play.Click("SkillUnlockButton");
		// The first level costs 1 point (3 to 2), and the next level is shown costing 2.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerSkillPoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSkill0"));
		// 演出の間は二度目を受け付けない
		Play.Click("SkillUnlockButton");
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerSkillPoint"));
		// The labels are refreshed only after the 1.5 s wait for the effect to end.
		Play.Wait(1.5f);
		Assert.EndsWith(" Lv.1", Play.Get<UILabel>("SkillName").text);
		Assert.Equal("2", Play.Get<UILabel>("SkillPoint").text);
		Assert.Equal("2", Play.Get<UILabel>("NeedSkillPoint").text);
		Assert.Equal("Upgrade", Play.Get<UILabel>("SkillUnlockButtonLabel").text);

		Play.Click("CloseSkillDetealButton");
		Assert.Equal("1/5", Play.Get<UILabel>("PlayerSkillIcon0/Level").text);
		// 節 5 は 20 + (20 + 30 + 40): Lv.3 で 110%
		OpenNode(5);
		// Seeded level 3 of node 5 gives the base 20 plus 20, 30 and 40, which is 110%.
		Assert.Contains("110%", Play.Get<UILabel>("SkillText").text);
		Play.Click("CloseSkillDetealButton");
		Play.Click("ClosePlayerSkillButton");
		Assert.Null(Game.Find("PlayerSkillWindow"));
	}

	// 節 4 (ステージ 100) は前の節 1 を解放するまで、節 10 はステージ 200 まで閉じている
	[Fact]
	public void LockedNodeNeedsItsStageAndPrerequisite()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("PlayerSkillPoint", 10);
			PlayerPrefs.SetInt("PlayerSkill0", 1);
			// Stage progress of 100 meets node 4's stage requirement, so only the missing node 1
			// keeps it locked at first.
			PlayerPrefs.SetInt("GiftMissonProgress8", 100);
		});
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("PlayerSkillButton");
		OpenNode(4);
		// A click on a disabled button returns a reply containing "disabled".
		Assert.Contains("disabled", Play.Run("click SkillUnlockButton"));
		Play.Click("CloseSkillDetealButton");
		OpenNode(1);
		Play.Click("SkillUnlockButton");
		Play.Wait(1.5f);
		Play.Click("CloseSkillDetealButton");
		OpenNode(4);
		Play.Click("SkillUnlockButton");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSkill4"));
		Play.Wait(1.5f);
		Play.Click("CloseSkillDetealButton");

		// ステージ 200 の節はまだ
		OpenNode(10);
		Assert.Equal("Acailable at stage 200", Play.Get<UILabel>("SkillUnlockButtonLabel").text);
		Assert.Contains("disabled", Play.Run("click SkillUnlockButton"));
	}
}
