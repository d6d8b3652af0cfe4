/*
 * One spell button. It is enabled only when MP covers the discounted cost and no recharge is
 * running, and clicks go to the controller unless a menu is open. StartRetyage sets the remaining
 * time in GlobalParam.magicRetyageTime from a start tick kept in PlayerPrefs. It then runs
 * Retyage, which counts down every 0.1 seconds; at zero it deletes the saved tick and calls
 * CheckMagicDo again to re-enable the button.
 */
using UnityEngine;
using System.Collections;

public class MagicIcon : MonoBehaviour
{
	public UISprite icon;
	public UIButton button;
	public int ID;
	public MagicControoler magicControoler;
	public UILabel MPLabel;

	private bool retyageFlg;
	public UILabel retyageLabel;
	private float retyageAddTime = 0.1f;

	//発動できるかどうかの確認
	public void CheckMagicDo ()
	{
		// Same cost rule as the controller, but the bonus is not truncated: base 20 with bonus 25
		// gives 15.
		float MPConst = (float)(SkillData.MagicDatas [ID, 1] * (1f - (GlobalParam.abirtyBunas [1] / 100f)));

		if (MPConst < 1) {
			MPConst = 1;
		}

		// While retyageFlg is set, the button stays disabled even if there is enough MP.
		if (GlobalParam.nowMP >= MPConst && !retyageFlg) {
			button.defaultColor = magicControoler.setting.ButtonEnableColor;
			button.enabled = true;
		} else {
			button.defaultColor = magicControoler.setting.ButtonDisEnableColor;
			button.enabled = false;
		}
		MPLabel.text = "MP:" + MPConst.ToString ();
		button.normalSprite = "magic" + ID;
	}

	public void DoMagic ()
	{
		if (!GlobalParam.openMenuButtonFlg) {
			magicControoler.DoMagic (ID);
		}
	}

	//リチャージなどの表示
	public void StartRetyage ()
	{
		button.defaultColor = magicControoler.setting.ButtonDisEnableColor;
		button.enabled = false;
		retyageFlg = true;
		//リチャージタイムが無いときは新たに登録する
		if (!PlayerPrefs.HasKey ("MagicRetyageTime" + ID)) {
			// A new recharge starts from the full time in MagicDatas[ID, 2], and the start tick is
			// saved so a later StartRetyage can subtract the time that has passed since.
			GlobalParam.magicRetyageTime [ID] = SkillData.MagicDatas [ID, 2];
			PlayerPrefs.SetString ("MagicRetyageTime" + ID, magicControoler.GetNowTime ().ToString ());
		} else {
			//リチャージタイムがあったら前回の終了時からの経過時間を足しておく
			long elapsedSeconds = magicControoler.GetRetyageTime (ID);
			// Remaining time is full minus elapsed, e.g. 60 minus 45 gives 15. A negative result
			// ends the countdown on its first pass.
			GlobalParam.magicRetyageTime [ID] = SkillData.MagicDatas [ID, 2] - elapsedSeconds;
		}
		retyageLabel.gameObject.SetActive (true);
		// Stopping by name first keeps two loops from decrementing the same counter at double
		// speed.
		StopCoroutine ("Retyage");
		StartCoroutine ("Retyage");
	}
	//リチャージ開始
	IEnumerator Retyage ()
	{
		while (true) {
			// Each pass removes 0.1 and then waits 0.1 seconds, so the counter tracks frame-driven
			// waits, not wall-clock time.
			GlobalParam.magicRetyageTime [ID] -= retyageAddTime;
			retyageLabel.text = GlobalParam.magicRetyageTime [ID].ToString ("F1");

			if (GlobalParam.magicRetyageTime [ID] <= 0) {
				StopCoroutine ("Retyage");
				retyageFlg = false;
				retyageLabel.gameObject.SetActive (false);
				//リチャージタイムを削除しておく
				PlayerPrefs.DeleteKey ("MagicRetyageTime" + ID);
				CheckMagicDo ();
			}

			yield return new WaitForSeconds (retyageAddTime);
		}
	}
}
