/*
 * Drives a yes/no confirmation window. ShowJugeButton stores an event number and two parameters
 * and writes the prompt. YesButton or NoButton then acts on that stored event and hides the
 * window's GameObject. Only event 0 has behaviour here: yes runs the stage window's DoPreStage,
 * and no clears GlobalParam.WindowOpenFlg3.
 */
using UnityEngine;

/// <summary>
/// yes or noのウィンドウを管理するクラス
/// </summary>
public class JugeButtonController : MonoBehaviour
{
	public UILabel yesButtonLabel;		//yesのラベル
	public UILabel noButtonLabel;		//noのラベル
	public UILabel textWindow;			//テキストラベル

	/// <summary>
	/// Set by ShowJugeButton and read by both handlers, so ShowJugeButton must run before a button
	/// is pressed. Any value other than 0 leaves the prompt empty. The buttons then only close the
	/// window, with No also playing its sound.
	/// </summary>
	private int nowEvent;			//現在の状態
	private int param1;			//追加インフォメーション
	private int param2;			//追加インフォメーション

	public GameObject adMob;		//リワード動画ウィンドウ
	public GameObject adButton;		//リワード動画の起動ボタン

	public PreStageWindow preStageWindow;	//windowインスタンス

	/// <summary>
	/// Each handler resets this to false before its switch; while it stays false, the handler
	/// deactivates the window afterwards.
	/// </summary>
	private bool NoHideJugeFlg = false;

	public ArratWindow arrartWindow;

	//状態表示
	public void ShowJugeButton (int eventNum , int _param1 , int _param2) {

		string text = string.Empty;

		this.param1 = _param1;
		this.param2 = _param2;

		//残ったインフォメーションをセット
		this.nowEvent = eventNum;

		yesButtonLabel.text = "Yes";
		noButtonLabel.text = "No";

		switch (this.nowEvent)
		{
            case 0: //転生ステージ

                if (GlobalParam.langage == 0)
                {
                    text = "本当に転生しますか？";
                }
                else
                {
                    text = "Are you sure you want to prestige?";
                }

                break;
		}

		//テキスト表示
		textWindow.text = text;
	}


	//Yesボタン
	public void YesButton()
	{
		NoHideJugeFlg = false;
		switch (nowEvent)
		{
		case 0:

			//転生ステージを開く
			preStageWindow.DoPreStage();

			break;
		}

		if (!NoHideJugeFlg) {
			//ウィンドウを閉じる
			this.gameObject.SetActive (false);
		}
	}

	//Noボタン
	public void NoButton()
	{
        preStageWindow.setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		NoHideJugeFlg = false;

		switch (nowEvent)
		{
		case 0:
			GlobalParam.WindowOpenFlg3 = false;
			
			break;
		}
		
		if (!NoHideJugeFlg) {
			//ウィンドウを閉じる
			this.gameObject.SetActive (false);
		}
	}

}
