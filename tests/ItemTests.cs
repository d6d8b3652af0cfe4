/*
 * Drives the treasure-box window through its buttons and checks the box count, the box mission's
 * saved progress and the armour levels stored in PlayerPrefs. ArmourLevels sums every armour
 * level, so the test can check that each opened box adds one level somewhere without knowing which
 * armour the box picked.
 */
using UnityEngine;
using Xunit;

// 宝箱: ログインボーナスの箱を開けると防具が手に入る
public class ItemTests
{
	/// <summary>
	/// Reads one "ArmarLevel" key per row of ItemData.ArmarDatas. A key that was never saved reads
	/// as 0 through GetInt, so the sum is valid before any armour exists.
	/// </summary>
	static int ArmourLevels()
	{
		int sum = 0;
		for (int i = 0; i < ItemData.ArmarDatas.GetLength(0); i++) sum += PlayerPrefs.GetInt("ArmarLevel" + i);
		return sum;
	}

	[Fact]
	public void OpensBoxesFromTheLoginBonus()
	{
		BunasTests.AfterLoginBonus();
		Play.Click("MenuOpenButton");
		Play.Click("ItemGatyaButton");
		// AfterLoginBonus leaves two boxes, and no result is shown before the first opening.
		Assert.Equal("You have 2", Play.Get<UILabel>("HaveBoxLabel").text);
		Assert.Null(Game.Find("ResultObj"));
		int levels = ArmourLevels();

		Play.Click("OpenBoxButton");
		Assert.Equal(1, PlayerPrefs.GetInt("HaveTorejyar"));
		Assert.Equal("You have 1", Play.Get<UILabel>("HaveBoxLabel").text);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftMissonProgress3"));
		Assert.Equal(levels + 1, ArmourLevels());
		Assert.Matches(" Lv\\.[0-9]+$", Play.Get<UILabel>("ItemNameLabel").text);
		Assert.NotEqual("", Play.Get<UILabel>("ItemTextLabel").text);
		// 演出の間 (1 秒) は次を開けない
		Play.Click("OpenBoxButton");
		// The button still takes the click, so Click passes, but during the effect the count stays
		// at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("HaveTorejyar"));
		Play.Wait(1f);
		Play.Click("OpenBoxButton");
		Assert.Equal(0, PlayerPrefs.GetInt("HaveTorejyar"));
		Assert.Equal(2, PlayerPrefs.GetInt("GiftMissonProgress3"));
		// Two boxes opened give two more levels in total, for example 0 to 2 on a fresh save.
		Assert.Equal(levels + 2, ArmourLevels());

		Play.Click("CloseItemGatyaButton");
		Assert.Null(Game.Find("ItemGatyaWindow"));
		// The box badge is expected to be gone along with the window once HaveTorejyar reaches 0.
		Assert.Null(Game.Find("TorejyarBoxBage"));
	}

	// 箱がなければ注意だけ。閉じるとまた押せる
	[Fact]
	public void NoBoxShowsTheAlert()
	{
		Play.Dungeon();
		// The language is set to 1 before the window opens, and the English alert text below
		// depends on it.
		GlobalParam.langage = 1;
		Play.Click("MenuOpenButton");
		Play.Click("ItemGatyaButton");
		Play.Click("OpenBoxButton");
		Assert.Equal("You don't have a treasure box.", Play.Get<UILabel>("ArratText").text);
		Assert.Null(Game.Find("ResultObj"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiftMissonProgress3"));
		Play.Click("ArratCloseButton");
		Assert.Null(Game.Find("ArratWindow"));
		// A second press after closing opens the alert again, so closing it leaves the button
		// usable.
		Play.Click("OpenBoxButton");
		Assert.NotNull(Game.Find("ArratWindow"));
	}
}
