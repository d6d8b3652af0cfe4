/*
 * Shows one of three fixed messages, in Japanese when GlobalParam.langage is 0 and in English
 * otherwise, and closes the window. ShowText stores the message type, and CloseWindow reads it to
 * undo state tied to that message.
 */
using UnityEngine;

public class ArratWindow : MonoBehaviour {

	//メッセージ表示用ラベル
	public UILabel text;

	//宝箱もとめるよサウンドように
	public SettingManerger setting;

	//メッセージタイプ
	private int type;

	//アイテムジェネレート
	public ItemGenerateWindow itemGenerateWindow;

	//テキストをメッセージに入れる
	public void ShowText(int messageType){

		//宝箱もとめるよサウンド用
		type = messageType;
		setting.soundController.SoundPlay (3);

		switch (messageType) {
		case 0:
			if (GlobalParam.langage == 0) {
				text.text = "トレジャーボックスがありません";
			} else {
				text.text = "You don't have a treasure box.";
			}
			break;
		case 1:
			if (GlobalParam.langage == 0) {
				text.text = "武器を進化させるには全ての武器アビリティをマスターしてください";
			} else {
				text.text = "To upgrade a weapon, you need to master all the weapon's abilities.";
			}
			break;
		case 2:
			if (GlobalParam.langage == 0) {
				text.text = "動画を読み込めませんでした。通信状態の良い場所で再度お試しください";
			} else {
				text.text = "Unable to load video. Please try again from a location with good reception.";	
			}
			break;
		}
	}

	//ウィンドウを閉じる処理。メッセージが表示されているウィンドウを非表示にする
	public void CloseWindow(){
		setting.soundController.SoundPlay (0);
		// The close action depends on the stored type. Type 0 clears the item generator's effect
		// flag, type 1 shows the weapon object again and clears WindowOpenFlg2, and any other type
		// only hides the window.
		switch (type) {
		case 0:
			itemGenerateWindow.EffectFlg = false;
			break;
		case 1:
			setting.gameControoler.weaponObj.SetActive (true);
			GlobalParam.WindowOpenFlg2 = false;
			break;
		default:
			break;
		}
		gameObject.SetActive (false);											//メッセージが表示されているウィンドウが非表示になる
	}
}
