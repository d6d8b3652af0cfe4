/*
 * Shows the detail panel for one player skill and lets the player unlock or upgrade it with skill
 * points. Skill rows come from SkillData.PlayerSuperSkillDatas, and the skill's level is stored in
 * PlayerPrefs under PlayerSkill plus ID, whose presence means unlocked. ShowWindow works out cost,
 * current and next effect and button state; UnLockButton spends points, raises the level and
 * redraws after a 1.5 s Invoke of CallShowWindow. EffFlg blocks closing and further purchases
 * during that pause.
 */
using UnityEngine;

public class PlayerSkillDetealWindow : MonoBehaviour {

	public SettingManerger setting;
	public UISprite icon;

	public UILabel skillName;
	public UILabel skillText;

	public UILabel upGreadTitle;
	public UILabel upGreadText;

	public UILabel skillPoint;
	public UILabel needSkillPoint;

	public UILabel buttonText;
	public UIButton button;

	private int ID = 0;
	private int needPoint;

	public void ShowWindow(int _ID){

		ID = _ID;

		if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
			// Cost grows linearly with level: column 2 plus column 3 per level, e.g. 5 plus 2
			// times 3 = 11 at level 3.
			needPoint = SkillData.PlayerSuperSkillDatas[ID, 2] + SkillData.PlayerSuperSkillDatas[ID, 3] * PlayerPrefs.GetInt("PlayerSkill" + ID);
		} else {
			needPoint = SkillData.PlayerSuperSkillDatas[ID, 2];
		}

		icon.spriteName = "abrity_"+SkillData.PlayerSuperSkillDatas[ID, 4];

		// Before unlock the shown effect is column 5 as it stands.
		int currentEffect = SkillData.PlayerSuperSkillDatas [ID, 5];

		if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
			// Column 6 of 0 means a linear effect of column 5 per level; otherwise getAvarageNum's
			// result is added to column 5.
			if(SkillData.PlayerSuperSkillDatas[ID, 6] == 0){
				
				currentEffect = SkillData.PlayerSuperSkillDatas[ID, 5] * PlayerPrefs.GetInt("PlayerSkill" + ID);
			}else{
				
				currentEffect += (int)GlobalParam.getAvarageNum(SkillData.PlayerSuperSkillDatas[ID, 5],SkillData.PlayerSuperSkillDatas[ID, 6], PlayerPrefs.GetInt("PlayerSkill" + ID));
				Debug.Log(SkillData.PlayerSuperSkillDatas[ID, 5] + " + " + SkillData.PlayerSuperSkillDatas[ID, 6] + " + "  + PlayerPrefs.GetInt("PlayerSkill" + ID) + " + "+ GlobalParam.getAvarageNum(SkillData.PlayerSuperSkillDatas[ID, 5],SkillData.PlayerSuperSkillDatas[ID, 6], PlayerPrefs.GetInt("PlayerSkill" + ID)));
			}
		}

		bool canUnlock = false;
			// && binds before ||: enough points, and either ID 0, which needs no prerequisite, or
			// the skill named in column 1 already unlocked.
			if (needPoint <= PlayerPrefs.GetInt ("PlayerSkillPoint") &&  ID == 0 || needPoint <= PlayerPrefs.GetInt ("PlayerSkillPoint") && PlayerPrefs.HasKey("PlayerSkill" + SkillData.PlayerSuperSkillDatas [ID, 1])) {
				canUnlock = true;
		}

		string [] texts = new string [8];

		int nextEffect = 0;
		// The next effect adds one more level's step: column 5 when linear, else the getAvarageNum
		// difference between level plus 1 and level.
		if(SkillData.PlayerSuperSkillDatas[ID, 6] == 0){
			nextEffect = currentEffect + SkillData.PlayerSuperSkillDatas [ID, 5];
		}else{
			nextEffect = currentEffect + (int)GlobalParam.getAvarageNum(SkillData.PlayerSuperSkillDatas[ID, 5],SkillData.PlayerSuperSkillDatas[ID, 6], PlayerPrefs.GetInt("PlayerSkill" + ID)+1) - (int)GlobalParam.getAvarageNum(SkillData.PlayerSuperSkillDatas[ID, 5],SkillData.PlayerSuperSkillDatas[ID, 6], PlayerPrefs.GetInt("PlayerSkill" + ID));
		}

		if (GlobalParam.langage == 0) {
			skillName.text = SkillData.PlayerSuperSkillNameJP [ID];
			if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
				skillName.text += " Lv." + PlayerPrefs.GetInt ("PlayerSkill" + ID);
			}

			texts[0] = "アップグレード後";
			texts[1] = "これ以上アップグレードできません";
			texts[2] = "アップグレード不可";
            texts[3] = AbirtyText.BuildAbirtyText(SkillData.PlayerSuperSkillDatas[ID, 4], nextEffect);
            texts[4] = "アップグレード";
            texts[5] = "ステージ" + SkillData.PlayerSuperSkillDatas[ID, 0] + "クリアでアンロック";
            texts[6] = "アンロック";
		}else{
			skillName.text = SkillData.PlayerSuperSkillNameEN [ID];
			if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
				skillName.text += " Lv." + PlayerPrefs.GetInt ("PlayerSkill" + ID);
			}

			texts[0] = "Next Upgrade";
			texts[1] = "You can't upgrade any more";
			texts[2] = "You can't upgrade any more";
            texts[3] = AbirtyText.BuildAbirtyText(SkillData.PlayerSuperSkillDatas[ID, 4], nextEffect);
			texts[4] = "Upgrade";
            texts[5] = "Acailable at stage " + SkillData.PlayerSuperSkillDatas[ID, 0];
			texts[6] = "Unlock";
		}

		button.enabled = false;
		button.defaultColor = setting.ButtonDisEnableColor;
		if (PlayerPrefs.HasKey ("PlayerSkill" + ID)) {
			upGreadTitle.gameObject.SetActive(true);
			upGreadText.gameObject.SetActive(true);
			upGreadTitle.text = texts[0];
			// Column 7 is the level cap; at or above it the panel shows the maxed text and the
			// button stays disabled.
			if(PlayerPrefs.GetInt ("PlayerSkill" + ID) >= SkillData.PlayerSuperSkillDatas [ID, 7]){
				upGreadText.text = texts[1];
				buttonText.text = texts[2];

			}else{
				upGreadText.text = texts[3];
				buttonText.text = texts[4];
				if(canUnlock){
					button.enabled = true;
					button.defaultColor = setting.ButtonEnableColor;
				}

			}
		} else {
			upGreadTitle.gameObject.SetActive(false);
			upGreadText.gameObject.SetActive(false);
            // A locked skill is unavailable until GiftMissonProgress8 plus 1 reaches column 0;
            // only then can canUnlock enable the button.
            if (SkillData.PlayerSuperSkillDatas[ID, 0] > PlayerPrefs.GetInt("GiftMissonProgress8") + 1)
            {
				buttonText.text = texts[5];
			}else{
				buttonText.text = texts[6];
				if(canUnlock){
					button.enabled = true;
					button.defaultColor = setting.ButtonEnableColor;
				}
			}
		}

		skillText.text = AbirtyText.BuildAbirtyText (SkillData.PlayerSuperSkillDatas [ID, 4], currentEffect);

		skillPoint.text = PlayerPrefs.GetInt ("PlayerSkillPoint").ToString();

		needSkillPoint.text = needPoint.ToString ();
	}

	bool EffFlg = false;

	public void CloseSkillDetealWindow(){
		// Ignored during the upgrade effect; closing redraws the icon grid and clears
		// WindowOpenFlg2 so other buttons respond again.
		if (!EffFlg) {
			setting.soundController.SoundPlay ((int)SoundEffectKind.WINDOWCLOSE);
		
			gameObject.SetActive (false);
			setting.playerSkillWindow.ShowPlayerSkillWindow ();
			GlobalParam.WindowOpenFlg2 = false;
		}
	}

	public UILabel upGreadEffLabel;
	public void UnLockButton(){
		// Only the point balance is rechecked here.
		if (!EffFlg && needPoint <= PlayerPrefs.GetInt ("PlayerSkillPoint")) {
			setting.soundController.SoundPlay ((int)SoundEffectKind.SPECIALATTACK2);
			upGreadEffLabel.gameObject.SetActive(true);
			upGreadEffLabel.GetComponent <TweenScale>().ResetToBeginning();
			upGreadEffLabel.GetComponent <TweenScale>().PlayForward();
			// The label is chosen before the level is raised, so a missing key means a first
			// unlock.
			if(!PlayerPrefs.HasKey ("PlayerSkill" + ID)){
				upGreadEffLabel.text = "SKILLS\nUNLOCKED";
			}else{
				upGreadEffLabel.text = "UPGRADE";
			}
			PlayerPrefs.SetInt ("PlayerSkillPoint", PlayerPrefs.GetInt ("PlayerSkillPoint") - needPoint);
			// GetInt on a missing key gives 0, so the first unlock stores level 1 and creates the
			// key.
			PlayerPrefs.SetInt ("PlayerSkill" + ID, PlayerPrefs.GetInt ("PlayerSkill" + ID) + 1);

			// The redraw waits 1.5 s for the effect to play, and EffFlg stays set until then.
			Invoke ("CallShowWindow", 1.5f);

			EffFlg = true;
		}
	}

	private void CallShowWindow(){
		ShowWindow (ID);
		upGreadEffLabel.gameObject.SetActive(false);
		EffFlg = false;
	}
}
