/*
 * Owns the skill icon grid and the detail window: it passes its setting to every child icon before
 * redrawing it, and opening a skill sets WindowOpenFlg2, which the detail window clears on close.
 */
using UnityEngine;

public class PlayerSkillWindow : MonoBehaviour {

	public SettingManerger setting;
	public GameObject skillDetealWindow;

	public void ShowPlayerSkillWindow(){
		PlayerSkillIcon[] icons = GetComponentsInChildren <PlayerSkillIcon> ();
		foreach (PlayerSkillIcon icon in icons) {
			icon.setting = setting;
			icon.ShowIcon();
		}
	}

	public void SkillOpenButton(int id){
        if (!GlobalParam.WindowOpenFlg2)
        {
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			GlobalParam.WindowOpenFlg2 = true;
			skillDetealWindow.SetActive (true);
			skillDetealWindow.GetComponent <PlayerSkillDetealWindow>().ShowWindow (id);
		}
	}
}
