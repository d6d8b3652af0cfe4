/*
 * Runs the magic panel. It shows an icon for each unlocked spell and stacks the icons upward, and
 * it refreshes the MP label and ring. It also checks MP before handing a cast to the player
 * controller, and turns recharge start ticks saved in PlayerPrefs into elapsed seconds. Start must
 * run before ShowMagicIcon, because every icon's height is measured from baseY.
 */
using UnityEngine;
using System;

public class MagicControoler : MonoBehaviour
{
	public SettingManerger setting;
	public UILabel MPlabel;
	public MagicIcon[] magicIcon;
	public UISprite MpRing;

	private float baseY;

	void Start ()
	{
		// baseY comes from the first icon's tween target, so every visible icon is placed relative
		// to where icon 0 would end.
		baseY = magicIcon [0].GetComponent<TweenPosition> ().to.y;
	}

	public void ShowMagicWindow ()
	{
		ShowMagicIcon ();
		ShowMPBar ();
	}

	//魔法アイコン描画
	public void ShowMagicIcon ()
	{
		// setPos counts only unlocked spells, so visible icons pack without gaps: if spells 0 and
		// 2 are unlocked and 1 is not, spell 2 lands at baseY + 110.
		int setPos = 0;
		for (int i = 0; i < magicIcon.Length; i++) {
			if (PlayerPrefs.HasKey ("Abirty" + SkillData.MagicDatas [i, 0])) {
				magicIcon [i].gameObject.SetActive (true);
				magicIcon [i].CheckMagicDo ();
				//Y座標のセットと、移動の実行
				magicIcon [i].GetComponent<TweenPosition> ().to = new Vector3 (magicIcon [i].GetComponent<TweenPosition> ().to.x, baseY + (setPos * 110), magicIcon [i].GetComponent<TweenPosition> ().to.z);
				magicIcon [i].GetComponent<TweenPosition> ().PlayForward ();
				setPos++;
				// A saved start tick means a recharge was already running, so StartRetyage resumes
				// it instead of starting it fresh.
				if (PlayerPrefs.HasKey ("MagicRetyageTime" + magicIcon [i].ID)) {
					magicIcon [i].StartRetyage ();
				}
			}
		}
	}

	//MPバー描画
	public void ShowMPBar ()
	{
		// The label truncates to whole numbers while the ring uses floats, e.g. nowMP 45.7 of 100
		// shows "45/100" and fills 0.457.
		MPlabel.text = "MP\n" + (int)GlobalParam.nowMP + "/" + (int)GlobalParam.MaxMP;
		MpRing.fillAmount = GlobalParam.nowMP / GlobalParam.MaxMP;

		//魔法開いているときは、魔法出来る出来ないを計算する
		if (setting.gameControoler.magicWindowOpenFlg) {
			for (int i = 0; i < magicIcon.Length; i++) {
				if (PlayerPrefs.HasKey ("Abirty" + SkillData.MagicDatas [i, 0])) {
					magicIcon [i].CheckMagicDo ();
				}
			}
		}
	}
	//魔法実行
	public void DoMagic (int ID)
	{		
		// The cost is the base cost cut by the bonus percent at index 1, truncated to int, with a
		// floor of 1: base 20 with bonus 30 gives 14, and base 1 with bonus 50 gives 0.5, raised
		// to 1.
		float MPConst = SkillData.MagicDatas [ID, 1] * (1f - ((int)GlobalParam.abirtyBunas [1] / 100f));

		if (MPConst < 1) {
			MPConst = 1;
		}

		// MP is only checked here, not deducted.
		if (GlobalParam.nowMP >= MPConst) {
			setting.playerControoler.DoMagic (ID);
		}
	}

	//リチャージタイム取得 引数に魔法のIDを入れる
	public long GetRetyageTime (int ID)
	{
		string saveTimeText = PlayerPrefs.GetString ("MagicRetyageTime" + ID);
		// Callers check HasKey first, because an empty string would make Convert.ToInt64 throw.
		long saveTime = Convert.ToInt64 (saveTimeText);
		// Integer division gives whole seconds, e.g. 25,000,000 elapsed ticks is 2 seconds.
		long elapsedSeconds = (DateTime.Now.Ticks - saveTime) / TimeSpan.TicksPerSecond;
		return elapsedSeconds;
	}

	public long GetNowTime ()
	{
		return DateTime.Now.Ticks;
	}
}
