/*
 * Enables or greys one skill icon. When column 3 of its WeaponSkillDatas row is at most the stored
 * weapon level, the label hides and the enable colour is used. Otherwise the label shows that
 * level and the icon is greyed.
 */
using UnityEngine;

public class WeaponSkillIcon : MonoBehaviour {

	public UILabel unlockLavel;		//アンロックレベル表示
	public UISprite icon;			//アイコン

	public WeaponWindow weaponWindow;	//親ウィンドウ

	public int skillID;			//特性のID

	//必要なattackskill情報を入手、表示
	public void InstancePlate () {

		//レベルに達したかを判定
		if (ItemData.WeaponSkillDatas[skillID , 3] <= PlayerPrefs.GetInt("WeapnLevel"+GlobalParam.playerDataIndex))
		{//レベルに達した
			this.unlockLavel.gameObject.SetActive(false);
			icon.color = weaponWindow.setting.ButtonEnableColor;
		}
		else
		{
			this.unlockLavel.gameObject.SetActive(true);
			unlockLavel.text = "Lv.\n" + ItemData.WeaponSkillDatas[skillID , 3];
			icon.color = weaponWindow.setting.ButtonDisEnableColor;
		}

	}
}
