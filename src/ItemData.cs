/*
 * Holds fixed weapon and armor tables as public static arrays, which any script reads as
 * ItemData.X without an instance. Weapons are indexed 0 to 10 across WeaponDatas and both
 * weapon-name arrays. Two WeaponDatas columns point into WeaponSkillDatas, whose rows line up
 * one-for-one with the two skill-name arrays. Armor rows, armor names and ArmarApperParDatas each
 * have 32 entries in four blocks of eight. None of the arrays is readonly, so a write from any
 * script changes the value every other reader sees.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares only static fields, so the tables exist whether or not a
/// component is attached.
/// </summary>
public class ItemData : MonoBehaviour {

	/// <summary>
	/// One row of eight values per weapon. Column 5 is how many WeaponSkillDatas rows belong to
	/// that weapon, and column 6 is the index of the first of them. For example, weapon 2 holds 5
	/// and 7, and WeaponSkillDatas rows 7 to 11 are exactly the rows whose column 7 is 2. The last
	/// row has -1 in column 4, where every other row holds a positive value.
	/// </summary>
	public static long[,] WeaponDatas = new long[,]{
		{0L, 15L, 5L, 10L, 10L, 3L, 0L, 300L},
		{75L, 23L, 429L, 25L, 25L, 4L, 3L, 1200L},
		{356L, 34L, 3320L, 75L, 30L, 5L, 7L, 2381L},
		{842L, 68L, 11200L, 135L, 35L, 6L, 12L, 5567L},
		{1929L, 135L, 27664L, 220L, 40L, 7L, 18L, 12729L},
		{4089L, 254L, 58557L, 325L, 45L, 7L, 25L, 26931L},
		{7972L, 444L, 111867L, 450L, 50L, 7L, 32L, 52387L},
		{14634L, 742L, 198565L, 600L, 55L, 7L, 39L, 96225L},
		{24425L, 1135L, 310687L, 760L, 60L, 8L, 46L, 160607L},
		{36682L, 1566L, 474678L, 940L, 65L, 8L, 54L, 240273L},
		{48897L, 1942L, 710032L, 1150L, -1L, 9L, 62L, 45013L}
	};

	/// <summary>
	/// Japanese weapon names, 11 entries in the same index order as the WeaponDatas rows.
	/// </summary>
	public static string[] WeaponNameJP = new string[]{
		"使い古された巨剣",			// 0
		"ブロードソード",				// 1
		"バスターソード",				// 2
		"王国騎士の大剣",				// 3
		"黒獅子の巨剣",				// 4
		"ルーンソード",				// 5
		"イビルブレード",				// 6
		"プラチナソード",				// 7
		"聖騎士の大剣",				// 8
		"ドラゴンエッジ",				// 9
		"覇王の巨剣"					// 10
	};

	/// <summary>
	/// English weapon names, entry for entry with WeaponNameJP.
	/// </summary>
	public static string[] WeaponNameEN = new string[]{
		"Rusted Giant Sword",			// 0
		"Broad Sword",					// 1
		"Buster Sword",					// 2
		"Kingdom knight's Giant Sword",	// 3
		"Black Lion's Sword",			// 4
		"Rune Sword",					// 5
		"Ivil Blade",					// 6
		"Platinum Sword",				// 7
		"Great Sword of the Holy Knight", // 8
		"Dragon Edge",					// 9
		"Emperor's Giant Sword"			// 10
	};

	/// <summary>
	/// 71 rows of nine values, sorted by column 7, which holds the owning weapon's WeaponDatas row
	/// (0 to 10). Blocks run 3, 4, 5, 6, 7, 7, 7, 7, 8, 8 and 9 rows long. Inserting or removing a
	/// row shifts the start index in WeaponDatas column 6 for every later weapon and misaligns both
	/// name arrays. Columns 4 and 5 are equal in every row, and column 6 is 0 throughout. Column 0
	/// is nonzero on only seven rows, holding 5 through 35 in steps of 5.
	/// </summary>
	public static long[,] WeaponSkillDatas = new long[,]{ 
		{  0,	20	,	30	,	38	,	50	,	50	,	0,	0,	5 },
		{  0,	20	,	30	,	14	,	50	,	50	,	0,	0,	5 },
		{  5,	30	,	50	,	15	,	25	,	25	,	0,	0,	5 },
		{  0,	200	,	80	,	38	,	50	,	50	,	0,	1,	10 },
		{  0,	200	,	80	,	14	,	50	,	50	,	0,	1,	10 },
		{  0,	200	,	80	,	15	,	25	,	25	,	0,	1,	10 },
		{ 10,	400	,	100	,	12	,	100	,	100	,	0,	1,	1 },
		{  0,	397	,	159	,	38	,	75	,	75	,	0,	2,	12 },
		{  0,	397	,	159	,	14	,	75	,	75	,	0,	2,	12 },
		{  0,	397	,	159	,	15	,	35	,	35	,	0,	2,	12 },
		{  0,	794,	159,	12,	100,100,0,2,1},
		{ 15,	794,	198,	6,	1000,1000,0,2,1},
		{  0,	795,	318,	38,	75,	75,	0,	3,	14 },
		{  0,	795,	318,	14,	75,	75,	0,	3,	14 },
		{  0,	795,	318,	15,	35,	35,	0,	3,	14 },
		{  0,	1392,318,	12,	100,100,0,3,1},
		{  0,	1392,318,	6,	1200,1200,	0,3,1},
		{ 20,	1392,398,	2,	250,250,0,	3,	1} ,
		{  0,	1818,728,	38,	100,100,0,	4,	16} ,
		{  0,	1818,728,	14,	100,100,0,	4,	16} ,
		{  0,	1818,728,	15,	50,	50,0,	4,	16} ,
		{  0,	3182,728,	12,	100,100,0,	4,	1 } ,
		{  0,	3182,728,	6,	1400,1400,0,4,	1} ,
		{  0,	3182,728,	2,	250,250,0,	4,	2} ,
		{ 25,	3182,910,	7,	2500,2500,	0,4,	1} ,
		{  0,	3366,1347,	38,	100,100,0,	5,	18} ,
		{  0,	3366,1347,	14,	100,100,0,	5,	18} ,
		{  0,	3366,1347,	15,	50,	50,0,	5,	18} ,
		{  0,	6733,1347,	12,	100,100,0,	5,	1} ,
		{  0,	6733,1347,	6,	1600,1600,0,5,	1} ,
		{  0,	6733,1347,	2,	350,350,0,  5,	3} ,
		{  0,	6733, 1683,	7,	3000,3000,	0,5,	1} ,
		{  0,	6548, 2619,	38,	125,125,0,	6,	20} ,
		{  0,	6548, 2619,	14,	125,125,0,	6,	20} ,
		{  0,	6548, 2619,	15,	65,	65,	0,	6,	20} ,
		{  0, 13097, 2619,	12,	100,100, 0,	6,	1} ,
		{  0, 13097, 2619,	6,	1800,1800,0,6,	1} ,
		{  0, 13097, 2619,	2,	500, 500,0, 6,	4} ,
		{  0, 13097,3274,	7,	3500,3500,	0,6,	1} ,
		{  0, 10692,4277,	38,	125,125, 0,	7,	22} ,
		{  0, 10692,4277,	14,	125,125, 0,	7,	22} ,
		{  0, 10692,4277,	15,	65,	65,	0,	7,	22} ,
		{  0, 24056,4277,	12,	100,100, 0,7,	1} ,
		{  0, 24056,4277,	6,	2000,2000,0,7,	1} ,
		{  0, 24056, 4277,	2,	600, 600,0,  7,	5} ,
		{  0, 24056, 5346,	7,	4000,4000,	0,7,	1} ,
		{  0, 17845, 7138,	38,	150,150,0,	8,	24} ,
		{  0, 17845, 7138,	14,	150,150,0,	8,	24} ,
		{  0, 17845, 7138,	15,	75,	75,	0,	8,	24} ,
		{  0, 40152, 7138,	12,	100,100,0,	8,	1} ,
		{  0, 40152, 7138,	6,	2200,2200,0,8,	1} ,
		{  0, 40152, 7138,	2,	800,800,0,  8,	5} ,
		{  0, 40152, 7138,	7,	4500,4500,	0,	8,	1} ,
		{30 , 40152, 7138,	26,	200,200,0,	8,	10} ,
		{  0, 24027,9611,	38,	150,150,	0,9,	26} ,
		{  0, 24027,9611,	14,	150,150,	0,9,	26} ,
		{  0, 24027,9611,	15,	75,	75,	0,	9,	26} ,
		{  0, 60068,9611,	12,	100,100,	0,9,	1} ,
		{  0, 60068,9611,	6,	2400,2400,0,9,	1} ,
		{  0, 60068,9611,	2,	1000,1000,0,9,	5} ,
		{  0, 60068,9611,	7,	5000,5000,	0,9,	1} ,
		{  0, 60068,9611,	26,	250, 250,0,	9,	12} ,
		{  0,  4092, 1637,	38,	175, 175,0,	10,	30} ,
		{  0,  4092, 1637,	14,	175, 175,0,	10,	30} ,
		{  0,  4092, 1637,	15,	90	,90	,	0,	10,	30} ,
		{  0, 11253, 1637,	12,	100, 100,0,	10,	1} ,
		{  0, 11253, 1637,	6,	2600,2600,	0,10,	1} ,
		{  0, 11253, 1637,	2,	1200,1200,0,10,	5} ,
		{  0, 11253, 1637,	7,	5500,5500,	0,10,	1} ,
		{  0, 11253, 1637,	26,	300, 300,0,	10,	15} ,
		{ 35, 11253, 1637,	5,	2000,2000,0,10,	5}
	};

	/// <summary>
	/// One Japanese name per WeaponSkillDatas row, 71 entries in the same order; the trailing
	/// numbers mark row indices. Rows sharing a column 3 value share a name: 38 is always 研ぎ澄まされた刃,
	/// 14 見切り, 15 剣士の技量, 12 必殺の一撃, 6 小さな幸運, 2 炎の力, 7 大きな幸運, 26 ドラゴンとの絆 and 5 黄金の音色.
	/// </summary>
	public static string[] WeaponSkillNameJP = new string[]{
		"研ぎ澄まされた刃",		//0
		"見切り",
		"剣士の技量",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",			// 6
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",			// 11
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",			// 16
		"炎の力",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",			// 21
		"小さな幸運",
		"炎の力",
		"大きな幸運",
		"研ぎ澄まされた刃",
		"見切り",				// 26
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",
		"炎の力",
		"大きな幸運",			// 31
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",			// 36
		"炎の力",
		"大きな幸運",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",			// 41
		"必殺の一撃",
		"小さな幸運",
		"炎の力",
		"大きな幸運",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",
		"炎の力",
		"大きな幸運",
		"ドラゴンとの絆",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",
		"炎の力",
		"大きな幸運",
		"ドラゴンとの絆",
		"研ぎ澄まされた刃",
		"見切り",
		"剣士の技量",
		"必殺の一撃",
		"小さな幸運",
		"炎の力",
		"大きな幸運",
		"ドラゴンとの絆",
		"黄金の音色"
	};

	/// <summary>
	/// English skill names, entry for entry with WeaponSkillNameJP and WeaponSkillDatas. For
	/// example, index 11 is Small Lucky, matching the weapon 2 row whose column 3 is 6.
	/// </summary>
	public static string[] WeaponSkillNameEN = new string[]{
		"Sharpened Blade",		//0
		"Counter Skill",
		"Swordsman's Skill",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",			// 6
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",			// 11
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",			// 16
		"Power of Fire",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",			// 21
		"Small Lucky",
		"Power of Fire",
		"Great Luck",
		"Sharpened Blade",
		"Counter Skill",		// 26
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",
		"Power of Fire",
		"Great Luck",			// 31
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",			// 36
		"Power of Fire",
		"Great Luck",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",	// 41
		"Heavy Blow",
		"Small Lucky",
		"Power of Fire",
		"Great Luck",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",
		"Power of Fire",
		"Great Luck",
		"Dragon's Power",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",
		"Power of Fire",
		"Great Luck",
		"Dragon's Power",
		"Sharpened Blade",
		"Counter Skill",
		"Swordsman's Skill",
		"Heavy Blow",
		"Small Lucky",
		"Power of Fire",
		"Great Luck",
		"Dragon's Power",
		"Golden Blessing"
	};

	/// <summary>
	/// 32 rows of 14 values in four blocks of eight. Column 1 is 2, 3, 4 or 5 per block, matching
	/// the Armor, Gauntlet, Leggings and Boots entries of ItemKindNameEn. Column 0 takes each value
	/// from 0 to 7 once within a block. The other twelve columns form four triples starting at
	/// columns 2, 5, 8 and 11. A triple whose first value is -1 is followed by two zeros in every
	/// row. In the first and last triples, the two trailing values are always equal. Column 2 holds
	/// only 11 or -1.
	/// </summary>
	public static int[,] ArmarDatas = new int[,]{
		{1,	2,	11,	4,	4, 38,13,13,14,10,10,	-1, 0, 0},
		{2,	2,	11,	3,	3, 38, 6, 6,14,23,23,	-1, 0, 0},
		{0,	2,	11,	2,	2, 38,33,33,14, 8, 8,	-1, 0, 0},
		{5,	2,	11,	8,	8, 38,29,29,-1, 0, 0,	-1, 0, 0},
		{4,	2,	-1,	0,	0, 38,28,28,14,26,26,	-1, 0, 0},
		{3,	2,	11,	7,	7,	-1, 0, 0,-1, 0, 0,	 2, 9, 9},
		{6,	2,	11,	12,	12,	-1, 0, 0,14,27,27,	-1, 0, 0},
		{7,	2,	11,	17,	17,	38, 16, 16,14, 8, 8,	-1, 0, 0},
		{1,	3,	11,	6,	6,	 6,200, 0, 7,300, 0,	-1, 0, 0},
		{2,	3,	11,	4,	4,	 6, 92, 0, 7,690, 0,	-1, 0, 0},
		{0,	3,	11,	3,	3,	 6,520, 0, 7,234, 0,	-1, 0, 0},
		{5,	3,	11,	12,	12,	 6,464, 0,-1, 0, 0,		-1, 0, 0},
		{4,	3,	-1,	0,	0,	 6,448, 0, 7,768, 0,	-1, 0, 0},
		{3,	3,	11,	11,	11,	-1, 0, 0,-1, 0, 0,	 2, 9, 9},
		{6,	3,	11,	18,	18,	-1, 0, 0, 7,798, 0,		-1, 0, 0},
		{7,	3,	11,	25,	25,	 6,252, 0, 7,252, 0,		-1, 0, 0},
		{1,	4,	11,	5,	5,	15,3, 3, 5,150, 0,		-1, 0, 0},
		{2,	4,	11,	3,	3,	15,1, 1, 5,345, 0,		-1, 0, 0},
		{0,	4,	11,	2,	2,	15,8, 8, 5,117, 0,		-1, 0, 0},
		{5,	4,	11,	9,	9,	15,7, 7,-1, 0, 0,		-1, 0, 0},
		{4,	4,	-1,	0,	0,	15,7, 7, 5,384, 0,		-1, 0, 0},
		{3,	4,	11,	8,	8,	-1, 0,0,-1, 0, 0,	 2, 9, 9},
		{6,	4,	11,	14,	14,	-1, 0,0, 5,399, 0,		-1, 0, 0},
		{7,	4,	11,	19,	19,	15,4, 4, 5,126, 0,		-1, 0, 0},
		{1,	5,	11,	7,	7,	-1, 0, 0,26,10,10,		 2, 2, 2},
		{2,	5,	11,	4,	4,	-1, 0, 0,26,23,23,		 2, 1, 1},
		{0,	5,	11,	6,	6,	-1, 0, 0,26, 8, 8,		 2, 5, 5},
		{5,	5,	11,	11,	11,	-1, 0, 0,26, 6, 6,		 2, 4, 4},
		{4,	5,	-1,	0,	0,	-1, 0, 0,26,26,26,		 2, 6, 6},
		{3,	5,	11,	10,	10,	-1, 0, 0,-1, 0, 0,		 2, 9, 9},
		{6,	5,	11,	17,	17,	-1, 0, 0,26,27, 27,		-1, 0, 0},
		{7,	5,	11,	23,	23,	-1, 0, 0,26, 8, 8,		 2, 3, 3}
	};
	
	/// <summary>
	/// Japanese armor names, 32 entries in four blocks of eight separated by blank lines. The
	/// blocks follow the same order as ArmarDatas column 1: body armor, gauntlets, leggings, boots.
	/// </summary>
	public static string[] ArmarnNameJP = new string[]{
		"放浪者の軽鎧",			// 0
		"レザーアーマー",
		"王国騎士の鎧",
		"漆黒の鎧",
		"白鷹の鎧",
		"魔法剣士の鎧",			// 5
		"クリムゾンアーマー",	// 6
		"覇者の鎧",				// 7

		"放浪者の籠手",
		"レザーグローブ",
		"王国騎士の籠手",
		"漆黒の籠手",
		"白鷹の籠手",
		"魔法剣士の籠手",
		"クリムゾングローブ",
		"覇者の籠手",

		"放浪者のズボン",
		"レザーパンツ",
		"王国騎士のズボン",
		"漆黒のズボン",
		"白鷹のズボン",
		"魔法剣士のズボン",
		"クリムゾンタイツ",
		"覇者のズボン",

		"放浪者のブーツ",		// 24
		"レザーブーツ",
		"王国騎士のブーツ",
		"漆黒のブーツ",
		"白鷹のブーツ",
		"魔法剣士のブーツ",
		"クリムゾンブーツ",
		"覇者のブーツ"
	};

	/// <summary>
	/// English armor names, entry for entry with ArmarnNameJP. Index n falls in block n / 8, so
	/// index 24 is the first boots entry.
	/// </summary>
	public static string[] ArmarnNameEN = new string[]{
		"Armor of the Strider",			// 0
		"Leather Armor",
		"Armor of the Kingdom Knight",
		"Black Armor",
		"Silver Armor",
		"Magical Armor",			// 5
		"Crimson Armor",	// 6
		"Armor of the Emperor",				// 7

		"Gauntlet of the Strider",
		"Leather Gauntlet",
		"Gauntlet of the Kingdom Knight",
		"Black Gauntlet",
		"Silver Gauntlet",
		"Magical Gauntlet",
		"Crimson Gauntlet",
		"Gauntlet of the Emperor",

		"Leggings of the Strider",
		"Leather Leggings",
		"Leggings of the Kingdom Knight",
		"Black Leggings",
		"Silver Leggings",
		"Magical Leggings",
		"Crimson Leggings",
		"Leggings of the Emperor",

		"Boots of the Strider",		// 24
		"Leather Boots",
		"Boots of the Kingdom Knight",
		"Black Boots",
		"Silver Boots",
		"Magical Boots",
		"Crimson Boots",
		"Boots of the Emperor"
	};

	/// <summary>
	/// One value per armor name index. Each block of eight counts down from 100 to 16 in steps of
	/// 12, so position 5 in any block, such as index 29 (24 + 5), holds 40.
	/// </summary>
	public static int[] ArmarApperParDatas = new int[]{
		100, 88, 76, 64, 52, 40, 28, 16,
		100, 88, 76, 64, 52, 40, 28, 16,
		100, 88, 76, 64, 52, 40, 28, 16,
		100, 88, 76, 64, 52, 40, 28, 16
	};

	/// <summary>
	/// Thirteen Japanese kind names. Entries 2 and 7 are the same string, and entries 2 to 5
	/// correspond to the four armor blocks keyed by ArmarDatas column 1.
	/// </summary>
	public static string[] ItemKindNameJp = new string[]{
		"剣",
		"槍",
		"鎧",
		"籠手",
		"ズボン",
		"ブーツ",
		"杖",
		"鎧",
		"盾",
		"腕",
		"ローブ",
		"指輪",
		"全て"
	};

	/// <summary>
	/// Only six English kind names, covering indices 0 to 5 of ItemKindNameJp. An index of 6 or
	/// more has no entry here, and reading one throws IndexOutOfRangeException.
	/// </summary>
	public static string[] ItemKindNameEn = new string[]{
		"Sword",
		"Spear",
		"Armor",
		"Gauntlet",
		"Leggings",
		"Boots"
	};
}
