/*
 * Drives the battle screen's on-screen presentation: stage, boss and withdraw banners with their
 * door transition, the boss-progress and boss-timer bars, hit particles with sounds and gold
 * drops, floating damage numbers, counter-timing labels and pickup notices. Callers trigger a
 * public Show method, and timed hiding is chained through Invoke so that each banner animates in,
 * waits, animates out and is then deactivated. Particles and damage text come from the shared
 * pool, reached through the SettingManerger found in Start. Any Show call that needs setting must
 * therefore come after Start has run.
 */
using UnityEngine;

public class BattleView : MonoBehaviour
{
    private SettingManerger setting;

    public GameObject GameText;

    public GameObject GameTextWindow;

    /// <summary>
    /// Two transition door objects. ShowGameText case 0 opens them by playing their position tweens
    /// forward, and ShowDoor closes them by playing the same tweens in reverse.
    /// </summary>
    public GameObject[] seanChangeEff;

    public UILabel bossApperLabel;

    public TweenScale bossApperWindow;

    public UISlider bossApeerBar;

    public UILabel bossApperBarLabel;

    public UISlider bossBattleTimeBar;

    public UILabel bossBattleTimeBarLabel;

    public GameObject HealText;

    public GameObject DamageText;

    public Color CriticalDamageColor;

    public Color normalDamageColor;

    /// <summary>
    /// Base font size of pooled damage text, captured from the first pooled object so that critical
    /// hits can be scaled from it and normal hits restored to it. Zero means it has not been
    /// captured yet.
    /// </summary>
    private int textScal;

    public UILabel counterText;

    public Color[] counterColor;

    public GameObject[] getInfomationObj;

    public Color[] newsColor;

    private float[,] BigEffPos = new float[,]
    {
        { 1.4f, 0.9f, 0f },
        { 1.4f, -0.85f, 0f },
        { -1.4f, 0.9f, 0f },
        { -1.4f, -0.85f, 0f }
    };

    /// <summary>
    /// Position tweens on the notice label. It starts as two empty slots and is replaced by the
    /// label's own TweenPosition components on the first ShowGetInfomation call.
    /// </summary>
    private TweenPosition[] tw = new TweenPosition[2];

    private void Start()
    {
        setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
    }

    /// <summary>
    /// Selects a banner by type: 0 is stage start, 1 is boss battle, 2 closes the doors after one
    /// second, and 3 is withdraw. Any other value does nothing.
    /// </summary>
    public void ShowGameText(int type)
    {
        switch (type)
        {
            case 0:
                GameText.SetActive(true);
                GameText.GetComponent<TweenAlpha>().PlayForward();
                GameTextWindow.SetActive(true);
                GameTextWindow.GetComponent<TweenScale>().ResetToBeginning();
                GameTextWindow.GetComponent<TweenScale>().Play();
                GameTextWindow.GetComponent<TweenAlpha>().PlayForward();
                seanChangeEff[0].SetActive(true);
                seanChangeEff[0].GetComponent<TweenPosition>().PlayForward();
                seanChangeEff[1].SetActive(true);
                seanChangeEff[1].GetComponent<TweenPosition>().PlayForward();
                // Mission IDs are zero-based, so ID 0 shows STAGE 1.
                GameText.GetComponentInChildren<UILabel>().text = "STAGE " + (GlobalParam.StartMissionID + 1);
                // After two seconds the doors are deactivated and the text starts fading. HidText
                // then schedules HidText2, which deactivates the text one second later.
                Invoke("HideDoor", 2f);
                Invoke("HidText", 2f);
                // On stages past 10 that fall on a multiple of bossHPKeisuuBetweenStage, an
                // interstitial ad is shown if one is loaded and the stage is beyond the value
                // stored under GiftMissonProgress8. Only the other stages can reach the review
                // branch.
                if (GlobalParam.StartMissionID % GlobalParam.bossHPKeisuuBetweenStage == 0 && GlobalParam.StartMissionID > 10)
                {
                    if (GlobalParam.StartMissionID > PlayerPrefs.GetInt("GiftMissonProgress8") && GoogleMobileAd.IsInterstitialReady)
                    {
                        GoogleMobileAd.ShowInterstitialAd();
                    }
                }
                else if (GlobalParam.StartMissionID >= 70 && PlayerPrefs.GetInt("ReviewWindow") == 0)
                {
                    setting.gameControoler.OpenReviewWindow();
                    // Storing 1 means the review window opens only once, and later stages of 70 or
                    // more skip it.
                    PlayerPrefs.SetInt("ReviewWindow", 1);
                }
                break;
            case 1:
                bossApperLabel.gameObject.SetActive(true);
                bossApperLabel.gameObject.GetComponent<TweenScale>().PlayForward();
                // The label and window scale in now. HidBossText reverses them after one second,
                // and ObjHide deactivates them 0.2 seconds after that.
                Invoke("HidBossText", 1f);

                bossApperWindow.gameObject.SetActive(true);
                bossApperWindow.PlayForward();

                bossApperLabel.text = "BOSS\nBATTLE";
                break;
            case 2:
                Invoke("ShowDoor", 1f);
                break;
            case 3:
                GameText.SetActive(true);
                GameText.GetComponent<TweenAlpha>().PlayForward();
                Invoke("HidText", 2f);
                // langage 0 selects the Japanese text, and any other value selects the English
                // text.
                if (GlobalParam.langage == 0)
                {
                    GameText.GetComponentInChildren<UILabel>().text = "撤退";
                }
                else
                {
                    GameText.GetComponentInChildren<UILabel>().text = "WITHDRAW";
                }
                break;
        }
    }

    private void HidBossText()
    {
        bossApperLabel.gameObject.GetComponent<TweenScale>().PlayReverse();

        bossApperWindow.PlayReverse();
        // Cancels any other pending HidBossText, so a second boss banner started within the same
        // second shares this hide instead of getting its own.
        CancelInvoke("HidBossText");
        Invoke("ObjHide", 0.2f);
    }

    private void ObjHide()
    {
        CancelInvoke("ObjHide");
        bossApperLabel.gameObject.SetActive(false);
        bossApperWindow.gameObject.SetActive(false);
    }

    private void HideDoor()
    {
        seanChangeEff[0].SetActive(false);
        seanChangeEff[1].SetActive(false);
    }

    private void HidText()
    {
        GameText.GetComponent<TweenAlpha>().PlayReverse();
        GameTextWindow.GetComponent<TweenAlpha>().PlayReverse();
        // Cancels every other pending HidText, so a banner shown again before this one's timer
        // fires fades together with it rather than two seconds after its own start.
        CancelInvoke("HidText");
        Invoke("HidText2", 1f);
    }

    private void HidText2()
    {
        GameText.SetActive(false);
        GameTextWindow.SetActive(false);
    }

    private void ShowDoor()
    {
        seanChangeEff[0].SetActive(true);
        seanChangeEff[0].GetComponent<TweenPosition>().PlayReverse();
        seanChangeEff[1].SetActive(true);
        seanChangeEff[1].GetComponent<TweenPosition>().PlayReverse();
    }

    public void ShowBossApperBar()
    {
        // The bar shows the remaining share of clearMaxpoint: clearpoint 30 of 100 gives 1 − 0.3 =
        // 0.7 and a label of 70%. The float cast keeps the ratio fractional, since integer
        // division would drop it to 0.
        float barValue = 1f - (float)GlobalParam.clearpoint / GlobalParam.clearMaxpoint;
        bossApeerBar.value = barValue;

        // The raw clearpoint is saved under BossApperBar on every refresh.
        PlayerPrefs.SetInt("BossApperBar", GlobalParam.clearpoint);

        if (GlobalParam.langage == 0)
        {
            bossApperBarLabel.text = "モンスター殲滅率 " + Mathf.RoundToInt(barValue * 100f) + "%";
        }
        else
        {
            bossApperBarLabel.text = "SUPPRESSION " + Mathf.RoundToInt(barValue * 100f) + "%";
        }
    }

    public void ShowBossBattleTimeBar()
    {
        // Fills in proportion to the time left, so 15 of 30 seconds gives 0.5. The label shows the
        // time with two decimals.
        bossBattleTimeBar.value = GlobalParam.bossBattleTime / GlobalParam.bossBattleMaxTime;

        if (GlobalParam.langage == 0)
        {
            bossBattleTimeBarLabel.text = "残り" + GlobalParam.bossBattleTime.ToString("F2") + "秒";
        }
        else
        {
            bossBattleTimeBarLabel.text = GlobalParam.bossBattleTime.ToString("F2");
        }
    }

    /// <summary>
    /// Plays the hit particles and sound for one attack on an enemy. effectID -1 does nothing, and
    /// values 0 to 2 pick a pooled effect. A gold drop may follow.
    /// </summary>
    public void ShowEffect(int targetDataIndex, int effectID, int subParam, bool criticalFlg)
    {
        Vector3 effectPos = Vector3.zero;
        if (effectID == -1)
        {
            return;
        }
        if (effectID == 0)
        {
            // The rotation comes from the player's current slashEffCount row. Player sex 0 uses
            // the slashEffRotate0 table, and other values use slashEffRotate1.
            effectPos = setting.enemyControoler[targetDataIndex].centerPos;
            int slashEffCount = setting.playerControoler.slashEffCount;
            GameObject effectObj;
            if (GlobalParam.playerSex == 0)
            {
                effectObj = setting.Pool.InstangeObj2(effectPos, Quaternion.Euler(new Vector3(setting.playerControoler.slashEffRotate0[slashEffCount, 0], setting.playerControoler.slashEffRotate0[slashEffCount, 1], setting.playerControoler.slashEffRotate0[slashEffCount, 2])));
            }
            else
            {
                effectObj = setting.Pool.InstangeObj2(effectPos, Quaternion.Euler(new Vector3(setting.playerControoler.slashEffRotate1[slashEffCount, 0], setting.playerControoler.slashEffRotate1[slashEffCount, 1], setting.playerControoler.slashEffRotate1[slashEffCount, 2])));
            }
            // Every ParticleSystem on the root object of the pooled effect is played.
            // GetComponents does not collect systems on child objects.
            ParticleSystem[] particles = effectObj.GetComponents<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Play();
            }
            // A critical hit takes priority over subParam when the sound is chosen.
            if (criticalFlg)
            {
                setting.soundController.SoundPlay(19);
            }
            else if (subParam == 1)
            {
                setting.soundController.SoundPlay(11);
            }
            else
            {
                setting.soundController.SoundPlay(35);
            }
        }
        else if (effectID == 1)
        {
            effectPos = setting.enemyControoler[targetDataIndex].centerPos;
            int slashEffCount = setting.playerControoler.slashEffCount;
            // Effects 1 and 2 use the slashEffRotate1 table whatever the player's sex is.
            GameObject effectObj = setting.Pool.InstangeObj4(effectPos, Quaternion.Euler(new Vector3(setting.playerControoler.slashEffRotate1[slashEffCount, 0], setting.playerControoler.slashEffRotate1[slashEffCount, 1], setting.playerControoler.slashEffRotate1[slashEffCount, 2])));
            ParticleSystem[] particles = effectObj.GetComponents<ParticleSystem>();
            for (int j = 0; j < particles.Length; j++)
            {
                particles[j].Play();
            }
            setting.soundController.SoundPlay(17);
        }
        else if (effectID == 2)
        {
            effectPos = setting.enemyControoler[targetDataIndex].centerPos;
            int slashEffCount = setting.playerControoler.slashEffCount;
            GameObject effectObj = setting.Pool.InstangeObj6(effectPos, Quaternion.Euler(new Vector3(setting.playerControoler.slashEffRotate1[slashEffCount, 0], setting.playerControoler.slashEffRotate1[slashEffCount, 1], setting.playerControoler.slashEffRotate1[slashEffCount, 2])));
            ParticleSystem[] particles = effectObj.GetComponents<ParticleSystem>();
            for (int k = 0; k < particles.Length; k++)
            {
                particles[k].Play();
            }
            setting.soundController.SoundPlay(31);
        }
        //ゴールド効果
        if (GlobalParam.AttackGoldBunas > 0f && subParam <= 1 && effectID != 1)
        {
            GameObject goldObj = setting.Pool.InstangeObj3(effectPos, setting.Pool.instanceObj3.transform.rotation);
            goldObj.GetComponent<ParticleSystem>().maxParticles = 1;
            // The amount is the default soul reward for the base enemy HP, scaled by
            // AttackGoldBunas: a reward of 200 with a bonus of 0.5 gives 100.
            double gold = GetState.GetDefaltGetSoul(EnemyDataBuilder.EnemyBaseHP(), 0) * GlobalParam.AttackGoldBunas;
            goldObj.GetComponent<GetGold>().gertGold = gold;
        }
    }

    public void ShowDamageEffect(int targetDataIndex, int effectNum, double damage, int subEffectID, bool criticalFlg)
    {
        // An empty enemy slot skips both the effect and the number. lowEffectFlg suppresses only
        // the number.
        if (setting.enemyControoler[targetDataIndex] != null)
        {
            ShowEffect(targetDataIndex, effectNum, subEffectID, criticalFlg);
            if (!GlobalParam.lowEffectFlg)
            {
                InstanceTextObj(targetDataIndex, damage, deadAttack: false, criticalFlg: criticalFlg);
            }
        }
    }

    private void InstanceTextObj(int targetDataIndex, double damage, bool deadAttack, bool criticalFlg)
    {
        if (targetDataIndex != -1)
        {
            Vector3 position = setting.enemyControoler[targetDataIndex]._tramsForm.position;
            GameObject textObj = setting.Pool.InstangeObj1(position, DamageText.transform.rotation);
            // Captured before any size change, because pooled objects keep the size a critical hit
            // gave them. A base of 40 gives 56 on a critical and is reset to 40 otherwise.
            if (textScal == 0)
            {
                textScal = textObj.GetComponent<TextMesh>().fontSize;
            }
            // DamageText needs setting to return itself to the pool when its timer ends.
            textObj.GetComponent<DamageText>().setting = setting;
            textObj.GetComponent<DamageText>().StartMove();
            textObj.GetComponent<TextMesh>().text = GlobalParam.NumChangeString(damage);
            if (criticalFlg)
            {
                textObj.GetComponent<TextMesh>().color = CriticalDamageColor;
                textObj.GetComponent<TextMesh>().fontSize = (int)(textScal * 1.4f);
            }
            else
            {
                textObj.GetComponent<TextMesh>().color = normalDamageColor;
                textObj.GetComponent<TextMesh>().fontSize = textScal;
            }
        }
    }

    /// <summary>
    /// Shows a counter-timing label for 1.5 seconds. Type n uses the gradient colors
    /// counterColor[2n] and [2n+1], so the array needs eight entries to cover types 0 to 3.
    /// </summary>
    public void ShowCounterText(int type)
    {
        counterText.gameObject.SetActive(true);
        counterText.GetComponent<TweenScale>().ResetToBeginning();
        counterText.GetComponent<TweenScale>().PlayForward();
        // Cancelling the pending hide lets a new label stay for the full 1.5 seconds instead of
        // vanishing on the previous label's timer.
        CancelInvoke("HideCounterText");
        Invoke("HideCounterText", 1.5f);

        switch (type)
        {
            case 0:
                counterText.fontSize = 46;
                counterText.text = "TOO FAST";

                counterText.gradientTop = counterColor[0];
                counterText.gradientBottom = counterColor[1];

                break;
            case 1:
                counterText.fontSize = 66;
                counterText.text = "SUCCESS";

                counterText.gradientTop = counterColor[2];
                counterText.gradientBottom = counterColor[3];
                break;
            case 2:
                counterText.fontSize = 86;
                counterText.text = "PERFECT";

                counterText.gradientTop = counterColor[4];
                counterText.gradientBottom = counterColor[5];
                break;
            case 3:
                counterText.fontSize = 66;
                counterText.text = "AUTO COUNTER";

                counterText.gradientTop = counterColor[6];
                counterText.gradientBottom = counterColor[7];
                break;
        }
    }

    private void HideCounterText()
    {
        counterText.gameObject.SetActive(false);
    }

    public void ShowGetInfomation(string text, int type)
    {
        getInfomationObj[0].GetComponent<UILabel>().text = text;
        getInfomationObj[0].SetActive(true);
        // Fills tw on first use. The label must carry at least two TweenPosition components,
        // because PlayTween drives tw[1].
        if (tw[0] == null)
        {
            tw = getInfomationObj[0].GetComponents<TweenPosition>();
        }
        else
        {
            tw[0].ResetToBeginning();
        }
        tw[0].PlayForward();
        getInfomationObj[1].SetActive(true);
        getInfomationObj[1].GetComponent<TweenScale>().PlayForward();
        // type indexes newsColor directly, so it must be within the array's range.
        getInfomationObj[1].GetComponent<UISprite>().color = newsColor[type];
        // At 1.5 seconds the label plays its second slide and the backdrop scales out. At 2
        // seconds both objects are deactivated.
        Invoke("PlayTween", 1.5f);
        Invoke("HideGetInfomation", 2f);
    }

    private void PlayTween()
    {
        tw[1].ResetToBeginning();
        tw[1].PlayForward();
        getInfomationObj[1].GetComponent<TweenScale>().PlayReverse();
    }

    private void HideGetInfomation()
    {
        getInfomationObj[0].SetActive(false);
        getInfomationObj[1].SetActive(false);
    }
}
