using UnityEngine;

/// <summary>
/// Static tables of the unit skills, the magic spells and the skill tree. Read through the class,
/// never from a scene instance.
/// </summary>
public class SkillData : MonoBehaviour {

	/// <summary>
	/// One row per unit skill 0-8: {unit level that unlocks it (compared with unitLevel + 1), base
	/// gold price, price factor, base effect, effect per level, max level}. The first purchase costs
	/// base / 2 (skills 0 and 8 have fixed prices), the upgrade from level L costs
	/// base * factor * L * (9 + L)^(L - 1) (SkillListPlate.NeedGold).
	/// </summary>
	public static int[,] SkillDatas = new int[,]{
		{5,		100,	1,	500,	100,	10},	// 0 回転斬り: 15タップ毎 ATK x(5 + 1*(L-1))
		{15,	1000,	2,	1000,	500,	10},	// 1 フレア: ATK x(10 + 5*1.65^(L-1))
		{15,	2000,	2,	20,		10,		10},	// 2 メテオ: 50 hits of ATK x(0.2 + 0.1*1.65^(L-1)) (no plate)
		{25,	2000,	2,	100,	100,	5},		// 3 パワーアップ: x(1 + L), integer in AttackDo, so base 100
		{35,	5000,	2,	10,		5,		10},	// 4 ゴールドラッシュ: gold x0.1 + 0.05*(L-1) per attack
		{50,	10000,	2,	100,	50,		10},	// 5 ドラゴンバースト: dragon x(1 + 1 + 0.5*(L-1))
		{75,	50000,	2,	1000,	200,	10},	// 6 雷撃: 40タップ毎 ATK x(10 + 2*(L-1))
		{100,	100000,	2,	10,		5,		8},		// 7 カウンターマスター: -10% + 5%*(L-1) of the taps
		{125,	200000,	3,	5,		1,		10}		// 8 カウンターチェーン: +5% + 1%*(L-1) per chain
	};

	/// <summary>
	/// One row per MagicIcon ID 0-4: {skill whose "Abirty" key unlocks it, MP cost, recharge seconds}.
	/// Row i belongs to skill i + 1.
	/// </summary>
	public static int[,] MagicDatas = new int[,]{
		{1,	10,	30},	// フレア
		{2,	15,	45},	// メテオ
		{3,	20,	60},	// パワーアップ
		{4,	15,	60},	// ゴールドラッシュ
		{5,	25,	90}		// ドラゴンバースト
	};

	//スキル名(日本語)
	public static string[] SkillNameJP = new string[]{
		"回転斬り",				// 0
		"フレア",
		"メテオ",
		"パワーアップ",
		"ゴールドラッシュ",
		"ドラゴンバースト",		// 5
		"雷撃",
		"カウンターマスター",
		"カウンターチェーン"
	};

	//スキル名(英語)
	public static string[] SkillNameEN = new string[]{
		"Whirlslash",			// 0
		"Flare",
		"Meteor",
		"Power Up",
		"Gold Rush",
		"Dragon Burst",			// 5
		"Lightning",
		"Counter Master",
		"Counter Chain"
	};

	/// <summary>
	/// The skill tree, one row per node: {stage (open when it is <= GiftMissonProgress8 + 1),
	/// prerequisite node, point cost, cost per level, ability ID (AbirtyText), effect per level,
	/// growth step (0 = effect * L, else effect + getAvarageNum(effect, step, L)), max level}.
	/// Node 0 is the root; PetControoler reads its level as "PlayerSkill0".
	/// </summary>
	public static int[,] PlayerSuperSkillDatas = new int[,]{
		{0,		0,	1,	1,	39,	1,	0,	5},		// 0 ミニドラゴンの全体攻撃 6倍 + 3倍/Lv
		{0,		0,	1,	1,	24,	3,	0,	10},	// 1 ボス戦闘時間 +3秒/Lv
		{50,	0,	1,	1,	29,	25,	0,	10},	// 2 放置ゴールド +25%/Lv
		{50,	0,	1,	1,	28,	5,	0,	10},	// 3 ドラゴンのスキルチャージ -5%/Lv
		{100,	1,	1,	1,	33,	10,	0,	10},	// 4 魔法効果時間 +10%/Lv
		{100,	1,	2,	1,	34,	20,	10,	8},		// 5 完璧なカウンター 20%, 70%, 110%, 160%...
		{100,	2,	1,	1,	36,	30,	0,	10},	// 6 ブースト最大時間 +30秒/Lv
		{150,	2,	2,	1,	10,	25,	0,	10},	// 7 ゴールド10倍の確率 +0.25%/Lv
		{150,	4,	2,	1,	32,	20,	10,	10},	// 8 撃破毎のMP回復 0.2, 0.7, 1.1, 1.6...
		{150,	5,	2,	2,	35,	1,	0,	5},		// 9 自動カウンター +1回/分/Lv
		{200,	7,	3,	1,	31,	10,	0,	10},	// 10 一撃で倒す確率 +0.1%/Lv
		{200,	9,	3,	2,	40,	1,	0,	5},		// 11 剣技レベル上限 +1/Lv
		{250,	8,	3,	1,	41,	10,	0,	10}		// 12 フレア強化の10%/Lvを剣攻撃に
	};

	//スキルツリー名(日本語)
	public static string[] PlayerSuperSkillNameJP = new string[]{
		"竜の咆哮",				// 0
		"不屈の闘志",
		"放置の達人",
		"竜の鼓動",
		"魔力の持続",
		"完璧な反撃",			// 5
		"加速の極意",
		"黄金の幸運",
		"魔力吸収",
		"自動反撃",
		"一撃必殺",				// 10
		"剣技の極み",
		"魔法剣"
	};

	//スキルツリー名(英語)
	public static string[] PlayerSuperSkillNameEN = new string[]{
		"Dragon's Roar",		// 0
		"Indomitable Spirit",
		"Idle Master",
		"Dragon's Pulse",
		"Lasting Magic",
		"Perfect Counter",		// 5
		"Boost Mastery",
		"Golden Fortune",
		"Mana Drain",
		"Auto Counter",
		"Sudden Death",			// 10
		"Sword Mastery",
		"Magic Sword"
	};
}
