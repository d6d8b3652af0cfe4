/*
 * Checks that the menu opens, closes and opens again, and that the Weapon and Pet buttons stay
 * disabled while their tutorial flags are 0. Locked buttons are pressed through Play.Run, which
 * returns the refusal text where Play.Click would fail the test.
 */
using UnityEngine;
using Xunit;

// メニュー: 開く、閉じる、チュートリアル前の鍵
public class MenuTests
{
	[Fact]
	public void MenuOpensAndCloses()
	{
		Play.Dungeon();
		Play.Click("MenuOpenButton");
		Assert.NotNull(Game.Find("MenuWindow"));
		Assert.Null(Game.Find("MenuOpenButton"));
		Play.Click("CloseMenuButton");
		// The window is removed only after its close finishes; 0.6 seconds waits past that.
		Play.Wait(0.6f);
		Assert.Null(Game.Find("MenuWindow"));
		Assert.NotNull(Game.Find("MenuOpenButton"));
		// 閉じた後はもう一度開ける
		Play.Click("MenuOpenButton");
		Assert.NotNull(Game.Find("MenuWindow"));
	}

	// 武器は 4、ペットは 5 のチュートリアルまで押せない。ステージ 11 でペットのチュートリアルが解く
	[Fact]
	public void WeaponAndPetLockedUntilTheirTutorials()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("TrainingTyutorealFlg4", 0);
			PlayerPrefs.SetInt("TrainingTyutorealFlg5", 0);
			PlayerPrefs.SetInt("ClearDansion", 9);
		});
		Play.Click("MenuOpenButton");
		Assert.Contains("disabled", Play.Run("click WeaponButton"));
		Assert.Contains("disabled", Play.Run("click PetButton"));
		Assert.Null(Game.Find("PetWindow"));
		// ステージ 11 に入って 1 秒後にペットのチュートリアル
		Play.Wait(1f);
		Assert.NotNull(Game.Find("TyutorealWindow"));
		// Clicks through the tutorial pages, capped at 5 clicks, so a window that never closes
		// fails the assert below instead of looping.
		for (int i = 0; i < 5 && Game.Find("TyutorealWindow") != null; i++) Play.Click("TyutorealWindow");
		Assert.Null(Game.Find("TyutorealWindow"));
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg5"));
		Play.Click("PetButton");
		Assert.NotNull(Game.Find("PetWindow"));
		// Only flag 5 was finished, so the weapon stays locked.
		Assert.Contains("disabled", Play.Run("click WeaponButton"));
	}
}
