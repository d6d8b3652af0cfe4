using UnityEngine;

/// <summary>
/// One owned armour in ItemWindowControoler's list. Its button wears it; the abilities are summed
/// again when the unit window closes.
/// </summary>
public class ItemPlate : MonoBehaviour {

	public UnitDetealWindow unitDetealWindow;
	public SettingManerger setting;
	//ItemData.ArmarDatasの行
	public int itemID;

	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel textLabel;
	public UILabel equipLabel;

	//装備箇所(2-5)
	private int Slot(){
		return ItemData.ArmarDatas[itemID, 1];
	}

	//プレートセット
	public void InstancePlate(){
		int level = PlayerPrefs.GetInt("ArmarLevel" + itemID);
		if (GlobalParam.langage == 0) {
			nameLabel.text = ItemData.ArmarnNameJP[itemID];
		} else {
			nameLabel.text = ItemData.ArmarnNameEN[itemID];
		}
		levelLabel.text = "Lv." + level;
		textLabel.text = ItemGenerateWindow.BuildArmarText(itemID, level);

		//装備中かどうか
		if (PlayerPrefs.GetInt("QuipedArmer" + Slot() + "_" + GlobalParam.playerDataIndex) == itemID) {
			equipLabel.gameObject.SetActive(true);
			if (GlobalParam.langage == 0) {
				equipLabel.text = "装備中";
			} else {
				equipLabel.text = "Equipped";
			}
		} else {
			equipLabel.gameObject.SetActive(false);
		}
	}

	//装備する
	public void EquipButton(){
		int slot = Slot();
		setting.soundController.SoundPlay(0);
		PlayerPrefs.SetInt("QuipedArmer" + slot + "_" + GlobalParam.playerDataIndex, itemID);
		//アバターを更新
		setting.playerControoler.GetComponent<AvaterBuilder>().AverterShow();
		//ユニットウィンドウを更新
		unitDetealWindow.ShowUnitDetealWindow();
		//リストを更新
		unitDetealWindow.itemWindowControoler.GeneratePlate(slot);
	}
}
