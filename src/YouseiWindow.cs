using UnityEngine;
using System;

/// <summary>
/// The fairy's bonus. A caught fairy gives gold at once, or this window offers one of two rewards
/// for watching a video: the damage boost or the auto counter. The component sits on the offer
/// window itself.
/// </summary>
public class YouseiWindow : MonoBehaviour {

	//設定
	public SettingManerger setting;
	//広告奨励ウィンドウ
	public GameObject youseiWindow;
	//動画再生中フラグ
	public bool AdMovieShowFlg;
	//報酬の説明ラベル
	public UILabel textLabel;

	//提示中の報酬 0:ダメージブースト 1:オートカウンター
	private int bunasType;

	//通常ボーナスのゴールド
	private double NormalGold(){
		return setting.Floor(GetState.GetDefaltGetSoul(EnemyDataBuilder.EnemyBaseHP(), 0) * 10);
	}

	//通常のボーナスを獲得
	public void GetNormalBunas(){
		//妖精を捕まえた数
		CountMission();
		double gold = NormalGold();
		AddGold(gold);
		setting.soundController.SoundPlay(0);
		if (GlobalParam.langage == 0) {
			setting.battleView.ShowGetInfomation("ゴールド " + GlobalParam.NumChangeString(gold) + " 獲得", 0);
		} else {
			setting.battleView.ShowGetInfomation("Receive " + GlobalParam.NumChangeString(gold) + " Gold", 0);
		}
	}

	//広告の報酬を提示する
	public void ShowAdBunas(){
		//妖精を捕まえた数
		CountMission();
		setting.soundController.SoundPlay(1);
		bunasType = UnityEngine.Random.Range(0, 2);
		switch (bunasType) {
		case 0:
			if (GlobalParam.langage == 0) {
				textLabel.text = "動画を見ると\n" + GlobalParam.attackBurstTime + "分間 攻撃力が1.2倍になります";
			} else {
				textLabel.text = "Watch a video to get\n1.2x ATK for " + GlobalParam.attackBurstTime + " minutes";
			}
			break;
		case 1:
			if (GlobalParam.langage == 0) {
				textLabel.text = "動画を見ると\n" + GlobalParam.autoCounterTime + "分間 自動でカウンター攻撃を行います";
			} else {
				textLabel.text = "Watch a video to get\nauto counter for " + GlobalParam.autoCounterTime + " minutes";
			}
			break;
		}
	}

	//動画を見た報酬を獲得
	public void CallGetAdBunas(){
		string infoText = string.Empty;
		switch (bunasType) {
		case 0://ダメージブースト
			PlayerPrefs.SetString("DamageBurstTime", DateTime.Now.Ticks.ToString());
			if (GlobalParam.langage == 0) {
				infoText = GlobalParam.attackBurstTime + "分間 攻撃力1.2倍";
			} else {
				infoText = "1.2x ATK for " + GlobalParam.attackBurstTime + " min.";
			}
			break;
		case 1://オートカウンター
			PlayerPrefs.SetString("AutoACounterTime", DateTime.Now.Ticks.ToString());
			GlobalParam.autoCounterFlg = true;
			if (GlobalParam.langage == 0) {
				infoText = GlobalParam.autoCounterTime + "分間 オートカウンター";
			} else {
				infoText = "Auto counter for " + GlobalParam.autoCounterTime + " min.";
			}
			break;
		}
		setting.soundController.SoundPlay(0);
		setting.battleView.ShowGetInfomation(infoText, 0);
	}

	//ゴールドを加算して保存
	private void AddGold(double gold){
		GlobalParam.haveGold += gold;
		PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
	}

	//ミッション7(妖精)のカウント
	private void CountMission(){
		PlayerPrefs.SetInt("GiftMissonProgress7", PlayerPrefs.GetInt("GiftMissonProgress7") + 1);
	}
}
