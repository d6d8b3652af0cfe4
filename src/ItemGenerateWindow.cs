/*
 * Shows the treasure-box count and runs an opening. Each opening makes a weighted draw, raises or
 * creates the armour level, fills the result labels and icon, bumps a mission counter and locks
 * the button for one second through EffectFlg and Invoke.
 */
using UnityEngine;

/// <summary>
/// Treasure box window. Opening a box spends one "HaveTorejyar", draws an armour row weighted by
/// ItemData.ArmarApperParDatas and owns it or raises its "ArmarLevel".
/// </summary>
public class ItemGenerateWindow : MonoBehaviour {

	//設定
	public SettingManerger setting;
	//演出中フラグ
	public bool EffectFlg;
	//所持数ラベル
	public UILabel haveLabel;
	//結果表示オブジェクト
	public GameObject resultObj;
	//アイテム名
	public UILabel itemNameLabel;
	//アイテムの効果
	public UILabel itemTextLabel;
	//アイテムのアイコン
	public UISprite itemIcon;

	//ウィンドウを表示
	public void ShowWindow(){
		ShowHaveLabel();
		resultObj.SetActive(false);
	}

	//所持数の表示
	private void ShowHaveLabel(){
		if (GlobalParam.langage == 0) {
			haveLabel.text = "所持数 " + PlayerPrefs.GetInt("HaveTorejyar");
		} else {
			haveLabel.text = "You have " + PlayerPrefs.GetInt("HaveTorejyar");
		}
	}

	//宝箱を開ける
	public void OpenButton(){
		//演出中は受け付けない
		if (EffectFlg) {
			return;
		}
		//宝箱がない
		if (PlayerPrefs.GetInt("HaveTorejyar") <= 0) {
			setting.arratWindow.gameObject.SetActive(true);
			setting.arratWindow.ShowText(0);
			EffectFlg = true;
			return;
		}
		//宝箱を消費
		PlayerPrefs.SetInt("HaveTorejyar", PlayerPrefs.GetInt("HaveTorejyar") - 1);

		//出現率で抽選
		int total = 0;
		for (int i = 0; i < ItemData.ArmarApperParDatas.Length; i++) {
			total += ItemData.ArmarApperParDatas[i];
		}
		// The upper bound is exclusive. With weights {5, 3, 2} the total is 10; a roll of 6 passes
		// row 0, leaving 1, which is below 3, so row 1 is chosen.
		int dici = Random.Range(0, total);
		int row = 0;
		for (int i = 0; i < ItemData.ArmarApperParDatas.Length; i++) {
			if (dici < ItemData.ArmarApperParDatas[i]) {
				row = i;
				break;
			}
			dici -= ItemData.ArmarApperParDatas[i];
		}

		//入手またはレベルアップ
		if (PlayerPrefs.HasKey("ArmarLevel" + row)) {
			// A repeated drop raises the level instead of adding a copy.
			PlayerPrefs.SetInt("ArmarLevel" + row, PlayerPrefs.GetInt("ArmarLevel" + row) + 1);
		} else {
			PlayerPrefs.SetInt("ArmarLevel" + row, 1);
		}
		int level = PlayerPrefs.GetInt("ArmarLevel" + row);

		//結果を表示
		resultObj.SetActive(true);
		if (GlobalParam.langage == 0) {
			itemNameLabel.text = ItemData.ArmarnNameJP[row] + " Lv." + level;
		} else {
			itemNameLabel.text = ItemData.ArmarnNameEN[row] + " Lv." + level;
		}
		itemTextLabel.text = BuildArmarText(row, level);
		// With column 1 (slot) at 3 and column 0 at 2, the sprite is "armar_10".
		itemIcon.spriteName = "armar_" + (ItemData.ArmarDatas[row, 0] + (ItemData.ArmarDatas[row, 1] - 2) * 8);

		//ミッション3(宝箱)のカウント
		PlayerPrefs.SetInt("GiftMissonProgress3", PlayerPrefs.GetInt("GiftMissonProgress3") + 1);

		setting.soundController.SoundPlay(5);
		//演出が終わるまで次を開けない
		EffectFlg = true;
		// EffectEnd clears the lock after one second.
		Invoke("EffectEnd", 1.0f);

		ShowHaveLabel();
	}

	//演出終了
	private void EffectEnd(){
		EffectFlg = false;
	}

	//防具の効果テキスト(1行に1つ)
	public static string BuildArmarText(int row, int level){
		string text = string.Empty;
		for (int c = 2; c <= 11; c += 3) {
			if (ItemData.ArmarDatas[row, c] != -1) {
				if (text != string.Empty) {
					text += "\n";
				}
				// Each effect shows its base plus its step × (level − 1), as GetState sums it.
				text += AbirtyText.BuildAbirtyText(ItemData.ArmarDatas[row, c], ItemData.ArmarDatas[row, c + 1] + ItemData.ArmarDatas[row, c + 2] * (level - 1));
			}
		}
		return text;
	}
}
