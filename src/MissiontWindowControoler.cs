/*
 * Each time it is shown, the mission list is rebuilt. Old plates are removed, then one plate per
 * mission row is instantiated with its window and ID and filled. Each plate reads its tier and
 * progress from PlayerPrefs. Columns tier × 2 and tier × 2 + 1 give the goal and the gem reward,
 * and column 10 chooses how progress is stored. GetButton checks again, pays, advances the tier
 * and redraws.
 */
using UnityEngine;

/// <summary>
/// Mission window: one plate per row of MissionData.GiftMissionDatas. Each mission has five tiers
/// ("GiftMissonClear" + ID, 5 = all done); a reached tier pays its gems.
/// </summary>
public class MissiontWindowControoler : MonoBehaviour {

	//設定
	public SettingManerger setting;
	//生成するプレート
	public GameObject generatePlate;
	//リスト格納用
	public GameObject gridObj;

	//ミッション名(日本語)
	public static string[] MissionNameJP = new string[]{
		"タップする",
		"モンスターを倒す",
		"ボスを倒す",
		"宝箱を開ける",
		"ユニットのレベルを上げる",
		"ミニドラゴンのレベルを上げる",
		"武器のレベルを上げる",
		"妖精を捕まえる",
		"ステージに到達する",
		"プレステージする",
		"武器を進化させる",
		"カウンター攻撃をする"
	};
	//ミッション名(英語)
	public static string[] MissionNameEN = new string[]{
		"Tap",
		"Defeat monsters",
		"Defeat bosses",
		"Open treasure boxes",
		"Level up your unit",
		"Level up the mini dragon",
		"Level up your weapon",
		"Catch fairies",
		"Reach stages",
		"Prestige",
		"Evolve your weapon",
		"Counter attack"
	};

	//リストを生成
	public void InstanceSkillList(){
		//前のプレートを削除
		DellListPlate();
		// The name arrays are indexed by ID, so they need an entry for every row.
		for (int i = 0; i < MissionData.GiftMissionDatas.GetLength(0); i++) {
			GameObject plate = Instantiate(generatePlate) as GameObject;
			plate.transform.parent = gridObj.transform;
			plate.transform.localScale = new Vector3(1f, 1f, 1f);
			plate.name = "MissionPlate" + i;
			MissionListPlate mp = plate.GetComponent<MissionListPlate>();
			mp.window = this;
			mp.ID = i;
			mp.InstancePlate();
		}
		//整列
		UIGrid grid = gridObj.GetComponent<UIGrid>();
		if (grid != null) {
			grid.enabled = true;
		}
	}

	//リスト要素削除
	private void DellListPlate(){
		MissionListPlate[] plates = gridObj.GetComponentsInChildren<MissionListPlate>();
		foreach (MissionListPlate mp in plates) {
			// Destroy takes effect at the end of the frame, so deactivating first hides the plate
			// at once.
			mp.gameObject.SetActive(false);
			Destroy(mp.gameObject);
		}
	}
}

/// <summary>
/// One mission: progress against the goal of its current tier, and the button that pays the tier's
/// gems. Progress is read as GameContorooler.CheckMissionBages reads it.
/// </summary>
public class MissionListPlate : MonoBehaviour {

	public MissiontWindowControoler window;
	public int ID;
	public UILabel nameLabel;
	public UILabel progressLabel;
	public UILabel rewardLabel;
	public UIButton getButton;

	//現在の段階
	private int Tier(){
		// A missing key reads 0, the first tier.
		return PlayerPrefs.GetInt("GiftMissonClear" + ID);
	}

	//進捗
	private long Progress(){
		// When column 10 is 1, progress is a long kept as a string, which GameDataInstance seeds
		// with "0"; otherwise it is an int.
		if (MissionData.GiftMissionDatas[ID, 10] == 1) {
			return long.Parse(PlayerPrefs.GetString("GiftMissonProgress" + ID));
		}
		return PlayerPrefs.GetInt("GiftMissonProgress" + ID);
	}

	//プレートセット
	public void InstancePlate(){
		int tier = Tier();
		if (GlobalParam.langage == 0) {
			nameLabel.text = MissiontWindowControoler.MissionNameJP[ID];
		} else {
			nameLabel.text = MissiontWindowControoler.MissionNameEN[ID];
		}
		//全て達成済み
		if (tier >= 5) {
			if (GlobalParam.langage == 0) {
				progressLabel.text = "達成済み";
			} else {
				progressLabel.text = "COMPLETE";
			}
			rewardLabel.text = "-";
			SetButton(false);
			return;
		}
		// At tier 2 the goal is column 4 and the reward column 5.
		long goal = MissionData.GiftMissionDatas[ID, tier * 2];
		long progress = Progress();
		progressLabel.text = progress + " / " + goal;
		if (GlobalParam.langage == 0) {
			rewardLabel.text = "魔石 " + MissionData.GiftMissionDatas[ID, tier * 2 + 1];
		} else {
			rewardLabel.text = MissionData.GiftMissionDatas[ID, tier * 2 + 1] + " Gems";
		}
		SetButton(progress >= goal);
	}

	//ボタンの有効、無効
	private void SetButton(bool canGet){
		getButton.enabled = canGet;
		if (canGet) {
			getButton.defaultColor = window.setting.ButtonEnableColor;
		} else {
			getButton.defaultColor = window.setting.ButtonDisEnableColor;
		}
	}

	//報酬を受け取る
	public void GetButton(){
		int tier = Tier();
		// The checks are repeated, so a plate drawn earlier cannot pay twice or pay early.
		if (tier >= 5 || Progress() < MissionData.GiftMissionDatas[ID, tier * 2]) {
			return;
		}
		GlobalParam.haveGem += MissionData.GiftMissionDatas[ID, tier * 2 + 1];
		// Gems are saved as a string, which GetPlayerStatsu parses.
		PlayerPrefs.SetString("HaveGem", GlobalParam.haveGem.ToString());
		// After the fifth payment the tier is 5 and the redraw shows the mission as complete.
		PlayerPrefs.SetInt("GiftMissonClear" + ID, tier + 1);
		window.setting.soundController.SoundPlay(5);
		InstancePlate();
	}
}
