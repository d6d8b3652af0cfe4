/*
 * Shows tutorial text by id in one window. CallShowText starts an id or queues it while another is
 * open, StartText finds the id's first row in the Japanese table, DoClick steps through the rows
 * that share that id, and EndText closes the window. The text row is chosen by the same row index
 * in both language tables, so a row's text and id must line up in the Japanese and English tables.
 * GlobalParam.openMenuButtonFlg is held true for the whole display and is only restored from
 * menuFlgMemory once the queue is empty, so ids chained from waitID keep it set. The id column is
 * parsed with int.Parse on every lookup, so each entry must be a decimal integer string.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial texts 0-9. Each id has 1-3 rows shown one per click; ending an id saves its flag and
/// shows the hand that the rest of the code hides later. Clicks work while Time.timeScale is 0
/// (the counter tutorials 2 and 3 come during the pause EnemyControoler began).
/// </summary>
public class TyutorealControoler : MonoBehaviour {

	//設定
	public SettingManerger setting;
	//チュートリアルの矢印(9個)
	public GameObject[] tyutorealHand;
	//テキストウィンドウ
	public GameObject tyutorealWindow;
	//表示用ラベル
	public UILabel textLabel;

	//現在のID
	private int nowID = -1;
	//現在のテキストの行
	private int nowTextNum;
	//表示中フラグ
	private bool showFlg;
	//表示前のメニューフラグ
	private bool menuFlgMemory;
	//表示待ちのID
	private List<int> waitID = new List<int>();

	//日本語用テキスト {テキスト, ID}
	private string[,] TyutorealTextJP = new string[,]{
		{ "画面をタップして\nモンスターを攻撃しよう"							,	"0" },
		{ "モンスターを倒すと\nゴールドが手に入ります"							,	"0" },
		{ "ゴールドが貯まりました"											,	"1" },
		{ "メニューを開いて\nユニットのレベルを上げよう"						,	"1" },
		{ "レベルが上がると\n攻撃力が上がります"								,	"1" },
		{ "モンスターが攻撃してきます！"										,	"2" },
		{ "赤い攻撃は\n左右にスワイプしてブロックしよう"						,	"2" },
		{ "タイミングよく防ぐと\nカウンター攻撃になります"						,	"2" },
		{ "青い攻撃が来ます！"												,	"3" },
		{ "青い攻撃は\n下にスワイプして回避しよう"								,	"3" },
		{ "魔石が貯まりました"												,	"4" },
		{ "魔石を使って\n武器ウィンドウで武器を強化しよう"						,	"4" },
		{ "武器のレベルが上がると\n武器アビリティを習得できます"				,	"4" },
		{ "ミニドラゴンが仲間になりました"										,	"5" },
		{ "ミニドラゴンは\n自動でモンスターを攻撃します"						,	"5" },
		{ "ミニドラゴンのウィンドウで\nレベルを上げよう"						,	"5" },
		{ "オートアタックが\n使えるようになりました"							,	"6" },
		{ "オートアタックボタンを押すと\n自動で攻撃し続けます"					,	"6" },
		{ "魔法を習得しました"												,	"7" },
		{ "魔法ボタンから\n魔法を使うことができます"							,	"7" },
		{ "魔法はMPを消費します\nMPは時間とともに回復します"					,	"7" },
		{ "ブーストが使えるようになりました"									,	"8" },
		{ "ブーストボタンを押すと\nゲームの速度が上がります"					,	"8" },
		{ "ブーストゲージは\n時間とともに貯まります"							,	"8" },
		{ "放置報酬が届きました"												,	"9" },
		{ "アプリを閉じている間も\nミニドラゴンがゴールドを集めてくれます"		,	"9" },
	};
	//英語用テキスト {text, ID}
	private string[,] TyutorealTextEN = new string[,]{
		{ "Tap the screen\nto attack the monsters"								,	"0" },
		{ "Defeated monsters\ndrop gold"											,	"0" },
		{ "You have collected some gold"											,	"1" },
		{ "Open the menu\nand level up your unit"								,	"1" },
		{ "Leveling up\nraises your attack power"								,	"1" },
		{ "A monster is attacking!"												,	"2" },
		{ "Swipe left or right\nto block the red attack"							,	"2" },
		{ "Block with good timing\nto counter attack"							,	"2" },
		{ "A blue attack is coming!"												,	"3" },
		{ "Swipe down\nto dodge the blue attack"									,	"3" },
		{ "You have collected magic stones"										,	"4" },
		{ "Use magic stones\nin the weapon window\nto power up your weapon"		,	"4" },
		{ "Leveling up your weapon\nteaches you weapon abilities"				,	"4" },
		{ "A mini dragon has joined you"											,	"5" },
		{ "The mini dragon\nattacks monsters on its own"							,	"5" },
		{ "Level it up\nin the mini dragon window"								,	"5" },
		{ "Auto attack\nis now available"										,	"6" },
		{ "Press the auto attack button\nto keep attacking automatically"		,	"6" },
		{ "You have learned magic"												,	"7" },
		{ "Use magic\nfrom the magic button"										,	"7" },
		{ "Magic uses MP\nMP recovers over time"									,	"7" },
		{ "Boost is now available"												,	"8" },
		{ "Press the boost button\nto speed up the game"							,	"8" },
		{ "The boost gauge\nfills up over time"									,	"8" },
		{ "Your idle reward has arrived"											,	"9" },
		{ "While the app is closed\nthe mini dragon collects gold for you"		,	"9" },
	};

	//チュートリアルの表示
	public void CallShowText(int id){
		//表示中なら待たせる(同じIDは一度だけ)
		if (showFlg) {
			// A request for the id already on screen or already queued is dropped, so waitID holds
			// each id at most once; for example, calling ids 4, 4 and 5 during id 0 queues [4, 5].
			if (id != nowID && !waitID.Contains (id)) {
				waitID.Add (id);
			}
			return;
		}
		//メニューのフラグを覚えておいて、押せなくする
		menuFlgMemory = GlobalParam.openMenuButtonFlg;
		GlobalParam.openMenuButtonFlg = true;
		// StartText finds no row for an id outside 0-9, so nothing opens and the flag saved just
		// above is put back.
		if (!StartText (id)) {
			GlobalParam.openMenuButtonFlg = menuFlgMemory;
		}
	}

	//IDの最初の行から表示
	private bool StartText(int id){
		// Display starts at the first matching row, and DoClick only moves to the row directly
		// after it, so each id's rows must sit next to each other in the table.
		for (int i = 0; i < TyutorealTextJP.GetLength (0); i++) {
			if (int.Parse (TyutorealTextJP [i, 1]) == id) {
				// nowTextNum must be set before ShowText, which reads it as the row index into
				// either language table.
				nowID = id;
				nowTextNum = i;
				showFlg = true;
				setting.soundController.SoundPlay (1);
				tyutorealWindow.SetActive (true);
				ShowText ();
				return true;
			}
		}
		return false;
	}

	//テキストを表示させる
	private void ShowText(){
		if (GlobalParam.langage == 0) {
			textLabel.text = TyutorealTextJP [nowTextNum, 0];
		} else {
			textLabel.text = TyutorealTextEN [nowTextNum, 0];
		}
	}

	//ウィンドウのボタン(ポーズ中でも動くようにInvokeは使わない)
	public void DoClick(){
		// After EndText the window is hidden and showFlg is false, so a late extra click does
		// nothing instead of ending the tutorial twice.
		if (!showFlg) {
			return;
		}
		setting.soundController.SoundPlay (0);
		//同じIDの次の行があれば表示
		if (nowTextNum + 1 < TyutorealTextJP.GetLength (0) && int.Parse (TyutorealTextJP [nowTextNum + 1, 1]) == nowID) {
			// Example: id 1 spans rows 2-4; a click on row 4 sees that row 5 has id 2, so the
			// tutorial ends. The bounds test keeps the last row, 25, from reading past the table.
			nowTextNum++;
			ShowText ();
		} else {
			EndText ();
		}
	}

	//チュートリアル終了
	private void EndText(){
		// The id is copied because nowID is reset next, and both the flag key and the switch below
		// still need it.
		int id = nowID;
		// showFlg is cleared before the queue is drained so that StartText can open the next id.
		showFlg = false;
		nowID = -1;
		tyutorealWindow.SetActive (false);
		//フラグ1はモンスター撃破数で既に2になっている
		if (id != 1) {
			PlayerPrefs.SetInt ("TrainingTyutorealFlg" + id, 1);
		}
		switch (id) {
		case 0://タップ(既に6回以上タップしていれば出さない)
			long tap = 0;
			// A missing or non-numeric progress string leaves tap at 0, so the hand shows; with 5
			// it shows, and with 6 it stays hidden.
			long.TryParse (PlayerPrefs.GetString ("GiftMissonProgress0"), out tap);
			if (tap <= 5) {
				tyutorealHand [0].SetActive (true);
			}
			break;
		case 1://メニュー、ユニット、レベルアップ
			tyutorealHand [1].SetActive (true);
			tyutorealHand [2].SetActive (true);
			tyutorealHand [3].SetActive (true);
			break;
		case 2://ブロック→ポーズはスワイプまで続く
			GlobalParam.counterTyutorealFlg = true;
			tyutorealHand [4].SetActive (true);
			// Forcing menuFlgMemory true keeps GlobalParam.openMenuButtonFlg true when the queue
			// ends, so the menu stays locked after this window closes.
			menuFlgMemory = true;
			break;
		case 3://回避→ポーズはスワイプまで続く
			GlobalParam.counterTyutorealFlg = true;
			tyutorealHand [5].SetActive (true);
			menuFlgMemory = true;
			break;
		case 4://武器ボタンを解放
			setting.gameControoler.menuButton [1].enabled = true;
			setting.gameControoler.menuButton [1].defaultColor = setting.ButtonEnableColor;
			tyutorealHand [1].SetActive (true);
			tyutorealHand [6].SetActive (true);
			tyutorealHand [7].SetActive (true);
			break;
		case 5://ペットボタンを解放
			setting.gameControoler.menuButton [2].enabled = true;
			setting.gameControoler.menuButton [2].defaultColor = setting.ButtonEnableColor;
			break;
		case 6://オートボタンを表示
			setting.autoButton.SetActive (true);
			break;
		case 7://魔法ボタン
			tyutorealHand [8].SetActive (true);
			break;
		case 9://放置報酬を獲得
			setting.gameControoler.ShowSleepBunas ();
			break;
		// Id 8, and any other id not listed above, reaches this default and only has its flag
		// saved.
		default:
			break;
		}
		//待っているテキストがあれば続けて表示
		while (waitID.Count > 0) {
			int next = waitID [0];
			waitID.RemoveAt (0);
			if (StartText (next)) {
				return;
			}
		}
		//メニューのフラグを戻す
		GlobalParam.openMenuButtonFlg = menuFlgMemory;
	}
}
