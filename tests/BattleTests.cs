/*
 * xUnit tests that start a dungeon through Play.Dungeon with PlayerPrefs set up, feed it taps and
 * game time, then check animation states, enemy hit points, the saved kill count, GlobalParam's
 * gold, gems and boss gauge, and label texts. The static helpers Enemy, Playing and Kills read the
 * live scene and prefs after each step. Random.InitState fixes the stub's generator where a rare
 * critical hit would change the outcome.
 */
using UnityEngine;
using Xunit;

// 戦闘: タップ、連撃、剣技、ドロップ、ボスゲージ、レア、ペット
public class BattleTests
{
	// 生きている最初の敵
	static EnemyControoler Enemy
	{
		get
		{
			// Scans the slots in order and returns the first non-null enemy not yet dead. It gives
			// null when every slot is empty or dead, which is what the NotNull check after the
			// first kill tests against.
			foreach (EnemyControoler e in Play.Setting.enemyControoler)
				if (e != null && !e.deadFlg) return e;
			return null;
		}
	}

	// プレイヤーの今のアニメーション
	static bool Playing(string state)
	{
		return Play.Setting.playerControoler.avatar.GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	/// <summary>
	/// The kill count is stored as a string. int.Parse throws on the empty string that GetString
	/// gives for an absent key, so the game must have written the key first.
	/// </summary>
	static int Kills { get { return int.Parse(PlayerPrefs.GetString("GiftMissonProgress1")); } }

	[Fact]
	public void TapsHitKillAndDropGoldAndGems()
	{
		// 魔石は必ず落ちるように
		Play.Dungeon(() => PlayerPrefs.SetInt("MasterAbrtyiNum21", 10000));
		// 会心の一撃 (1%) で最初の敵が先に倒れないように乱数を決めておく
		Random.InitState(1);
		Assert.False(Play.Setting.petControoler.gameObject.activeSelf);
		EnemyControoler first = Enemy;
		// HP is taken before the first tap so the next check can show that the tap did damage.
		double hp = first.HP;
		// 連撃: 3 種の斬りを繰り返す
		Play.Run("tap");
		Assert.True(Playing("Attack01"));
		Assert.True(first.HP < hp);
		Play.Run("tap");
		Assert.True(Playing("Attack00"));
		Play.Run("tap");
		Assert.True(Playing("Attack02"));
		// 間が空くと最初の斬りに戻る
		Play.Wait(1);
		Play.Run("tap");
		Assert.True(Playing("Attack01"));
		// At most ten more taps until the first kill lands. The bound stops the loop if the enemy
		// never dies, and the Equal check then fails.
		for (int i = 0; i < 10 && Kills == 0; i++) Play.Run("tap");
		Assert.Equal(1, Kills);
		Assert.True(first.deadFlg);
		Assert.True(GlobalParam.haveGem >= 1);
		// 表示は次のフレームの ShowGold.Update で追いつく
		Play.Wait(0.1f);
		Assert.True(Play.Shows("GemLabel: " + GlobalParam.haveGem));
		// ゴールドは硬貨が消えるときに入る
		Assert.Equal(0.0, GlobalParam.haveGold);
		Play.Wait(2.5f);
		Assert.True(GlobalParam.haveGold > 0);
		// 1-5 ステージは撃破ごとにゲージ 20
		Assert.Equal(80, GlobalParam.clearpoint);
		// The slider shows the spent share: (100 - 80) / 100 = 0.2, compared to 4 decimals.
		Assert.Equal(0.2f, Play.Get<UISlider>("BossApperBar").value, 4);
		// The label is read now but checked at the end, after later kills may have changed it.
		string gauge = Play.Get<UILabel>("BossApperBarLabel").text;
		// 次の敵が出る
		Assert.NotNull(Enemy);
		// 剣技を覚えていなければ 15 回目も普通の斬り
		for (int i = 0; i < 11; i++) Play.Run("tap");
		Assert.False(Playing("RunAttack_Front"));
		// 5 匹中 1 匹で 20%
		Assert.Equal("SUPPRESSION 20%", gauge);
	}

	[Fact]
	public void WhirlslashEvery15TapsAndLightningEvery40()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("Abirty0", 1);
			PlayerPrefs.SetInt("Abirty6", 1);
		});
		for (int i = 1; i <= 40; i++)
		{
			Play.Run("tap");
			bool whirl = Playing("RunAttack_Front"), jump = Playing("JumpAttack");
			// i % 15 == 0 holds at taps 15 and 30 only, so whirlslash must play exactly there, and
			// the lightning only at tap 40.
			Assert.True(whirl == (i % 15 == 0), "whirlslash at tap " + i);
			Assert.True(jump == (i == 40), "lightning at tap " + i);
			Play.Wait(0.6f);
		}
		Assert.NotNull(Game.Find("JumpAttackEff(Clone)"));
	}

	[Fact]
	public void RareMonsterComesWithHighAbility9AndPaysMore()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("MasterAbrtyiNum9", 10000));
		EnemyControoler rare = Enemy;
		// InRange is inclusive, so IDs 34, 35 and 36 all pass.
		Assert.InRange(rare.enemyID, 34, 36);
		for (int i = 0; i < 20 && !rare.deadFlg; i++) Play.Run("tap");
		Assert.True(rare.deadFlg);
		Play.Wait(2.5f);
		// 倍率: 34 は 8 倍, 35 は 10 倍, 36 は 14 倍
		int times = rare.enemyID == 34 ? 8 : rare.enemyID == 35 ? 10 : 14;
		// Example: MaxHP 100 and rank 100 give ceil(25) = 25, then 25 * 100 / 100 = 25, and 8
		// times that for ID 34 is 200 gold.
		double gold = System.Math.Floor(System.Math.Ceiling(rare.MaxHP / 4) * rare.rank / 100) * times;
		Assert.Equal(gold, GlobalParam.haveGold);
	}

	[Fact]
	public void PetBitesEnemiesWithoutTaps()
	{
		Play.Dungeon(() => PlayerPrefs.SetInt("GiftMissonProgress8", 9));
		Assert.True(Play.Setting.petControoler.gameObject.activeSelf);
		EnemyControoler first = Enemy;
		double hp = first.HP;
		Play.Wait(3.5f);
		// Either damage or a kill counts, because the pet may already have finished the first
		// enemy.
		Assert.True(first.HP < hp || first.deadFlg);
		// No tap was made, so any damage came from the pet.
		Assert.Equal(0, GlobalParam.tapCount);
		Assert.Equal("10", PlayerPrefs.GetString("GiftMissonProgress0"));
	}

	// 40 回目のタップの雷撃が与えた傷
	static double Lightning()
	{
		// 39 taps with short waits leave the count one below the lightning, and HP is read just
		// before the 40th tap.
		for (int i = 0; i < 39; i++)
		{
			Play.Run("tap");
			Play.Wait(0.1f);
		}
		double hp = PlayTests.EnemyHP();
		Play.Run("tap");
		Play.Wait(1);
		return hp - PlayTests.EnemyHP();
	}

	// 雷撃にも強化 (x2) が効く
	[Fact]
	public void PowerUpDoublesTheLightning()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 30);
			PlayerPrefs.SetInt("Abirty3", 1);
			PlayerPrefs.SetInt("Abirty6", 1);
			PlayerPrefs.SetFloat("NowMP", 30f);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		Random.InitState(1);
		double plain = Lightning();
		Assert.True(plain > 0);
		Play.Click("MagicButton");
		Play.Wait(0.3f);
		Play.Click("MagicIcon2");
		Play.Wait(2);
		// In the second run the last tap is the 80th of the test. Its strike must be twice the
		// first, to 6 decimal places.
		Assert.Equal(2 * plain, Lightning(), 6);
	}

	// 6 回目ごとの全体攻撃もペットのもの: プレイヤーの一撃必殺 (能力 31) は効かない
	[Fact]
	public void PetSkillAttackIsNotThePlayers()
	{
		Play.Dungeon(() => {
			PlayerPrefs.SetInt("ClearDansion", 30);
			PlayerPrefs.SetInt("GiftMissonProgress8", 9);
			PlayerPrefs.SetInt("PlayerSkill0", 1);
			PlayerPrefs.SetInt("MasterAbrtyiNum31", 10000);
			PlayerPrefs.SetInt("EnemyAttackFlg", 1);
		});
		int kills = Kills;
		Play.Wait(14);
		Assert.NotNull(Game.Find("PetSkillAttackEff(Clone)"));
		// No enemy died during the pet's attacks, so the player's one-hit-kill ability never
		// fired.
		Assert.Equal(kills, Kills);
	}
}
