/*
 * Plays the opening story one line per click, fading each line out and the next in. When the lines
 * run out, the fade object is shown and UnitBuildSean loads two seconds later.
 */
using UnityEngine;

public class OpningContorller : MonoBehaviour {

	//表示用ラベル
	public UILabel TextLabel;

	//現在のユニークID
	private int nowID;

	//クリック可能状態
	private bool clickActive;

	//現在テキストナンバー
	private int nowTextNum;

	public AudioSource audio;

    //フェード
    public GameObject feed;

	//日本語用ストーリーテキスト
	private string[,] TyutorealTextJP = new string[,]{
		{ "あなたは流浪の剣士です"	,	"0" },
		{ "一振りの大剣を手に\nこのダンジョンにやってきました"	,	"0" },
		{ "誰よりも早く\nこのダンジョンの奥へ\nたどり着く"	,	"0" },
		{ "ただ\nその思いを胸に･･･"						,	"0" },
	};
	//英語用ストーリーテキスト
	private string[,] TyutorealTextEN = new string[,]{
		{ "You are a nameless,\n\nwandering warrior"	,	"0" },
		{ "You have come to this dungeon\n\ngrasping a giant sword"	,	"0" },
		{ "I will get to the bottom of\n\nthis dungeon faster\n\nthan anyone"		,	"0" },
		{ "It's the only thing on\n\nyour mind..."	,	"0" }
	};

	void Start () {
		Invoke ("InstanceText", 1.0f);
		Invoke ("ClickActiveFlgOn",1.0f);
	}

	void Update () {
	}

	private void Off(){
		GlobalParam.openMenuButtonFlg = false;
	}

	private void ClickActiveFlgOn(){
		CancelInvoke ("ClickActiveFlgOn");
		clickActive = true;
	}

	private void InstanceText(){
		for (int i = 0; i < TyutorealTextJP.GetLength (0); i++) {
			if (int.Parse(TyutorealTextJP [i,1]) == nowID) {
				clickActive = false;
				TextLabel.gameObject.SetActive (true);
				ShowText ();
				break;
			}
		}
	}

	//テキストを表示させる
	private void ShowText(){
		// The opening ends when nowTextNum passes the last row or a row's id column differs from
		// nowID. All four rows have id 0, and nowID starts at 0, so all four lines show.
		if (nowTextNum < TyutorealTextJP.GetLength (0)) {
			if (int.Parse (TyutorealTextJP [nowTextNum, 1]) != nowID) {
				EndOpning ();
			} else {
				TextLabel.GetComponent<TweenAlpha> ().PlayForward ();
				Invoke ("ClickActiveFlgOn",1.25f);
				if (GlobalParam.langage == 0) {
					TextLabel.text = TyutorealTextJP [nowTextNum, 0];
				} else {
					TextLabel.text = TyutorealTextEN [nowTextNum, 0];
				}
			}
		}else{
			EndOpning ();
		}
	}

	public void DoClick(){
		// Clicks made during a fade are ignored. After a click, the next line appears 1 s later
		// and clicks re-enable 1.25 s after that.
		if (clickActive) {
			nowTextNum++;
			Invoke ("ShowText", 1.0f);
			TextLabel.GetComponent<TweenAlpha> ().PlayReverse ();
			clickActive = false;
		}
	}

	private void EndOpning(){
        feed.SetActive(true);
        Invoke ("ChangeSean", 2f);
	}

	//ユニットビルドセーンに移動
	private void ChangeSean(){
		Application.LoadLevel ("UnitBuildSean");
	}
}
