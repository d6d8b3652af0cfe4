/*
 * Applies a character's attack to enemies. DoAttack first scales the attack by boost and
 * counter-chain bonuses. Then, for one target or for every standby enemy, it rolls a critical,
 * adjusts the damage, asks BattleView to show the effect and number, and applies the damage to the
 * enemy. The SettingManerger found in Start supplies the enemy list and the view.
 */
using UnityEngine;

public class CharacterControoler : MonoBehaviour
{
    public int dataIndex;

    public int posDataIndex;

    public SettingManerger setting;

    private bool deadFlg;

    private void Start()
    {
        setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
    }

    /// <summary>
    /// _tmpTarget -1 hits all standby enemies, and any other value hits only that slot. petFlg
    /// selects the pet critical roll and bonus.
    /// </summary>
    public void DoAttack(int _tmpTarget, double atk, int effectID, int subEffID, bool petFlg)
    {
        //ブーストスキルが発動していたら1.2倍
        if (PlayerPrefs.HasKey("DamageBurstTime"))
        {
            atk *= 1.2;
        }
        if (GlobalParam.counterChain > 0 && subEffID != 3)
        {
            // The counter chain adds chain × (base + step × (level − 1)) percent from skill 8,
            // with the level read from Abirty8. For example, chain 2, base 5, step 1 and level 3
            // give 2 × 7 = 14%. subEffID 3 gets no chain bonus.
            atk += atk * GlobalParam.counterChain*(SkillData.SkillDatas[8, 3] +(SkillData.SkillDatas[8, 4]) * (PlayerPrefs.GetInt("Abirty8")-1)) / 100.0;
        }
        if (_tmpTarget == -1)
        {
            for (int i = 0; i < setting.enemyControoler.GetLength(0); i++)
            {
                if (setting.enemyControoler[i] == null || !setting.enemyControoler[i].stanbyFlg)
                {
                    continue;
                }
                double damage = atk;
                int effect = effectID;
                // Each enemy rolls its own critical.
                bool critical = BattleFanction.CheckCritical(petFlg);
                if (critical)
                {
                    if (petFlg)
                    {
                        // The multiplier is truncated to a whole number: a bonus of 150 gives 10 +
                        // 1.5 = 11.5, so damage is multiplied by 11.
                        damage *= (int)(10.0 + GlobalParam.abirtyBunas[37] / 100.0);
                    }
                    else if (subEffID == 1)
                    {
                        damage *= (int)(10.0 + GlobalParam.abirtyBunas[12] / 100.0);
                    }
                    else
                    {
                        // Only this branch, for non-pets with a subEffID other than 1, uses base
                        // 4.
                        damage *= (int)(4.0 + GlobalParam.abirtyBunas[12] / 100.0);
                    }
                }
                // There is a chance of abirtyBunas[31] out of 10000 to deal the enemy's full MaxHP
                // with effect 2. This never applies to pets or during boss battles.
                if (GlobalParam.abirtyBunas[31] > 0.0 && !petFlg && Random.Range(0, 10000) < GlobalParam.abirtyBunas[31] && !GlobalParam.bossFlg)
                {
                    damage = setting.enemyControoler[i].MaxHP;
                    effect = 2;
                }
                // Applied after the critical and full-HP rolls, this raises damage to at least a
                // quarter of MaxHP while PrestageBunasNum is positive. The single-target branch
                // has no such floor.
                if (PlayerPrefs.GetInt("PrestageBunasNum") > 0 && damage < setting.enemyControoler[i].MaxHP / 4.0)
                {
                    damage = setting.enemyControoler[i].MaxHP / 4.0;
                }
                setting.battleView.ShowDamageEffect(i, effect, damage, subEffID, critical);
                setting.enemyControoler[i].SetDamage(damage);
            }
        }
        else if (setting.enemyControoler[_tmpTarget] != null && setting.enemyControoler[_tmpTarget].stanbyFlg)
        {
            double damage = atk;
            bool critical = BattleFanction.CheckCritical(petFlg);
            if (critical)
            {
                if (petFlg)
                {
                    damage *= (int)(10.0 + GlobalParam.abirtyBunas[37] / 100.0);
                }
                else
                {
                    // Single-target non-pet criticals always use base 10, whatever subEffID is.
                    damage *= (int)(10.0 + GlobalParam.abirtyBunas[12] / 100.0);
                }
            }
            setting.battleView.ShowDamageEffect(_tmpTarget, effectID, damage, subEffID, critical);
            setting.enemyControoler[_tmpTarget].SetDamage(damage);
        }
    }
}
