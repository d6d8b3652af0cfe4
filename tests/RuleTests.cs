/*
 * Checks the formatting and text rules the windows rely on, then one shared window behavior. Big
 * numbers come from BigNumberUtil.ToBigNumber and GlobalParam.NumChangeString. Ability sentences
 * come from AbirtyText.BuildAbirtyText, whose output depends on the static GlobalParam.langage, so
 * every ability test sets it first. The buy-count tests click through a real window and read the
 * result from PlayerPrefs and from the GlobalParam field of the same name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// 窓が頼る規則: 大きな数の表示、能力の文、購入数の切り替え
public class RuleTests
{
	// 3 桁ごとに K, M, B, T、その先は AA..ZZ, AAA.., AAAA..
	[Theory]
	[InlineData("999", "999")]
	[InlineData("12345", "12.345K")]
	[InlineData("123456", "123K")]
	[InlineData("1234567", "1.234M")]
	[InlineData("1234567890", "1.234B")]
	[InlineData("1234567890123", "1.234T")]
	public void BigNumbers(string digits, string shown)
	{
		// "12345" keeps three digits after the point, giving 12.345K, while "123456" already has
		// three leading digits and shows no fraction.
		Assert.Equal(shown, BigNumberUtil.ToBigNumber(digits));
	}

	// "1" と 3n 個の 0 の単位
	[Theory]
	[InlineData(5, "AA")]
	[InlineData(31, "AAA")]
	[InlineData(57, "AAAA")]
	public void BigNumberLetters(int thousands, string unit)
	{
		// The count is groups of three zeros: 5 groups (15 zeros) is the first AA unit, 31 the
		// first three-letter unit and 57 the first four-letter unit.
		Assert.Equal("1.000" + unit, BigNumberUtil.ToBigNumber("1" + new string('0', thousands * 3)));
	}

	// 小数は切り捨てて短くする
	[Fact]
	public void NumChangeStringFloors()
	{
		// The fraction is floored, so 1999.99 shows 1.999K, not 2.000K.
		Assert.Equal("1.999K", GlobalParam.NumChangeString(1999.99));
	}

	// 能力ごとの尺度: /100、/10、そのまま、大きな数。知らない ID は空
	[Theory]
	[InlineData(5, 250, "All Gold [ffee88]+2.5%[-]")]
	[InlineData(12, 250, "Critical Damage [ffee88]+25%[-]")]
	[InlineData(16, 250, "Armor Effect [ffee88]+250%[-]")]
	[InlineData(0, 12345.6, "ATK [ffee88]+12.345K%[-]")]
	[InlineData(39, 3, "Mini Dragon deals [ffee88]12[-] times ordinary attack damage against all enemies every 6 attacks")]
	[InlineData(42, 5, "")]
	public void AbilityTextScales(int id, double value, string text)
	{
		GlobalParam.langage = 1;
		// The value is scaled per ID: ID 5 divides by 100 (250 gives 2.5), ID 12 by 10 (25), ID 16
		// keeps 250, ID 0 goes through the big-number format, and ID 42 returns an empty string.
		Assert.Equal(text, AbirtyText.BuildAbirtyText(id, value));
	}

	// 日本語と英語で同じ数を見せる
	[Fact]
	public void AbilityTextSameNumbersInBothLanguages()
	{
		// The language flag is set before each call because it is shared static state; the same
		// 1234.5 is used for every ID from 0 to 41.
		for (int id = 0; id <= 41; id++)
		{
			GlobalParam.langage = 0;
			string jp = AbirtyText.BuildAbirtyText(id, 1234.5);
			GlobalParam.langage = 1;
			string en = AbirtyText.BuildAbirtyText(id, 1234.5);
			Assert.NotEqual("", jp);
			// Prefixing the ID makes a mismatch name the ability that differs.
			Assert.Equal(id + ": " + Numbers(jp), id + ": " + Numbers(en));
		}
	}

	// 色付きの部分の数
	static string Numbers(string text)
	{
		List<string> found = new List<string>();
		// Only numbers inside [ffee88]...[-] colour spans count, and one span may hold several
		// numbers, each with optional decimals and unit letters.
		foreach (Match span in Regex.Matches(text, @"\[ffee88\](.*?)\[-\]"))
			foreach (Match n in Regex.Matches(span.Groups[1].Value, @"[0-9]+(\.[0-9]+)?[A-Z]*"))
				found.Add(n.Value);
		return string.Join(" ", found);
	}

	// 購入数は 1 -> 10 -> 100 -> 1 と回り、保存される。他の値は変えない
	[Theory]
	[InlineData("UnitButton", "BuyCountButton", "playerLevelUpTime")]
	[InlineData("WeaponButton", "WeaponBuyCountButton", "weponLevelUpTime")]
	[InlineData("PetButton", "PetBuyCountButton", "petLevelUpTime")]
	public void BuyCountCycles(string window, string button, string key)
	{
		Play.Dungeon();
		Play.Click("MenuOpenButton");
		Play.Click(window);
		// From the default, three clicks must store 10, then 100, then 1 again.
		foreach (int n in new[] { 10, 100, 1 })
		{
			Play.Click(button);
			Assert.Equal(n, PlayerPrefs.GetInt(key));
		}
		// A value outside the cycle is set through reflection on the public static field named
		// like the key, and one click must leave it at 5.
		typeof(GlobalParam).GetField(key).SetValue(null, 5);
		Play.Click(button);
		Assert.Equal(5, typeof(GlobalParam).GetField(key).GetValue(null));
	}
}
