/*
 * Draws one icon in the player skill grid, shows its level against the column 7 cap once unlocked,
 * dims it while locked, and forwards taps to PlayerSkillWindow unless a detail window is open.
 */
using UnityEngine;

public class PlayerSkillIcon : MonoBehaviour {

	public UISprite icon;
	public int ID;
	public UIButton button;
	public SettingManerger setting;
	public UILabel levelLavel;

	public void ShowIcon () {

		icon.spriteName = "abrity_"+SkillData.PlayerSuperSkillDatas[ID, 4];

		if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
			levelLavel.gameObject.SetActive(true);
			levelLavel.text = PlayerPrefs.GetInt ("PlayerSkill" + ID) + "/" + SkillData.PlayerSuperSkillDatas [ID, 7];
		} else {
			levelLavel.gameObject.SetActive(false);
		}

		// Skill 0 always shows as available; others need the stage in column 0 within
		// GiftMissonProgress8 plus 1 and the prerequisite from column 1 unlocked.
		if (ID != 0) {
			if (SkillData.PlayerSuperSkillDatas [ID, 0] > PlayerPrefs.GetInt ("GiftMissonProgress8") + 1 ||
				!PlayerPrefs.HasKey ("PlayerSkill" +SkillData.PlayerSuperSkillDatas [ID, 1])) {
				button.defaultColor = setting.ButtonDisEnableColor;
				icon.color = setting.ButtonDisEnableColor;
			} else {
				button.defaultColor = setting.ButtonEnableColor;
				icon.color = setting.ButtonEnableColor;
			}
		} else {
			button.defaultColor = setting.ButtonEnableColor;
			icon.color = setting.ButtonEnableColor;
		}
	}

	public void SkillOpenButton(){

        if(!GlobalParam.WindowOpenFlg2){
			setting.playerSkillWindow.SkillOpenButton(ID);
		}
	}
}
