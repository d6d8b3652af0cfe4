using UnityEngine;

/// <summary>
/// Perk window. Perks are bought with "ParkPoint" (the login bonus gives 25) and carry the
/// abilities no other source gives. GetState sums ParkDatas[i,1] * "ParkLevel" + i into
/// GlobalParam.abirtyBunas[ParkDatas[i,0]].
/// </summary>
public class ParkWindowControoler : MonoBehaviour {

	//設定
	public SettingManerger setting;
	//生成するプレート
	public GameObject generatePlate;
	//リスト格納用
	public GameObject gridObj;
	//所持ポイント
	public UILabel pointLabel;

	/// <summary>
	/// Rows {ability ID, effect per level, base point cost, cost per level, max level}. Effects are
	/// in each ability's own scale as AbirtyText shows them (8 and 13 in hundredths of a percent).
	/// </summary>
	public static int[,] ParkDatas = new int[,]{
		{0,		10,		5,	5,	20},	//攻撃力 +10%
		{8,		1000,	5,	5,	10},	//ミミックドロップゴールド +10%
		{13,	50,		10,	5,	10},	//クリティカル発生率 +0.5%
		{16,	10,		5,	5,	10},	//鎧効果 +10%
		{17,	10,		5,	5,	10},	//籠手効果 +10%
		{18,	10,		5,	5,	10},	//ズボン効果 +10%
		{19,	10,		5,	5,	10},	//ブーツ効果 +10%
		{25,	5,		10,	5,	15},	//モンスター殲滅力 +5%
	};

	//パーク名(日本語)
	public static string[] ParkNameJP = new string[]{
		"攻撃力強化",
		"ミミックゴールド",
		"クリティカル",
		"鎧の熟練",
		"籠手の熟練",
		"ズボンの熟練",
		"ブーツの熟練",
		"殲滅力強化"
	};
	//パーク名(英語)
	public static string[] ParkNameEN = new string[]{
		"Attack Up",
		"Chest Monster Gold",
		"Critical",
		"Armor Mastery",
		"Gauntlet Mastery",
		"Leggings Mastery",
		"Boots Mastery",
		"Suppression Up"
	};

	//リストを生成
	public void InstanceSkillList(){
		ShowPoint();
		//前のプレートを削除
		ParkListPlate[] plates = gridObj.GetComponentsInChildren<ParkListPlate>();
		foreach (ParkListPlate pp in plates) {
			pp.gameObject.SetActive(false);
			Destroy(pp.gameObject);
		}
		for (int i = 0; i < ParkDatas.GetLength(0); i++) {
			GameObject plate = Instantiate(generatePlate) as GameObject;
			plate.transform.parent = gridObj.transform;
			plate.transform.localScale = new Vector3(1f, 1f, 1f);
			plate.name = "ParkPlate" + i;
			ParkListPlate pp = plate.GetComponent<ParkListPlate>();
			pp.window = this;
			pp.ID = i;
			pp.InstancePlate();
		}
		//整列
		UIGrid grid = gridObj.GetComponent<UIGrid>();
		if (grid != null) {
			grid.enabled = true;
		}
	}

	//ポイントとプレートの更新
	public void ReflashListPlate(){
		ShowPoint();
		ParkListPlate[] plates = gridObj.GetComponentsInChildren<ParkListPlate>();
		foreach (ParkListPlate pp in plates) {
			pp.InstancePlate();
		}
	}

	//所持ポイントの表示
	private void ShowPoint(){
		if (GlobalParam.langage == 0) {
			pointLabel.text = "パークポイント " + PlayerPrefs.GetInt("ParkPoint");
		} else {
			pointLabel.text = "Perk Points " + PlayerPrefs.GetInt("ParkPoint");
		}
	}
}

/// <summary>
/// One perk: its level, its effect at that level and the points the next level costs.
/// </summary>
public class ParkListPlate : MonoBehaviour {

	public ParkWindowControoler window;
	public int ID;
	public UILabel nameLabel;
	public UILabel textLabel;
	public UILabel costLabel;
	public UIButton buyButton;

	//現在のレベル
	private int Level(){
		return PlayerPrefs.GetInt("ParkLevel" + ID);
	}

	//次のレベルの費用
	private int NeedPoint(){
		return ParkWindowControoler.ParkDatas[ID, 2] + ParkWindowControoler.ParkDatas[ID, 3] * Level();
	}

	//最大レベルか
	private bool MaxFlg(){
		return Level() >= ParkWindowControoler.ParkDatas[ID, 4];
	}

	//プレートセット
	public void InstancePlate(){
		int level = Level();
		if (GlobalParam.langage == 0) {
			nameLabel.text = ParkWindowControoler.ParkNameJP[ID] + " Lv." + level;
		} else {
			nameLabel.text = ParkWindowControoler.ParkNameEN[ID] + " Lv." + level;
		}
		textLabel.text = AbirtyText.BuildAbirtyText(ParkWindowControoler.ParkDatas[ID, 0], ParkWindowControoler.ParkDatas[ID, 1] * level);
		if (MaxFlg()) {
			costLabel.text = "MAX";
		} else {
			costLabel.text = NeedPoint().ToString();
		}
		//買えるかどうか
		if (!MaxFlg() && PlayerPrefs.GetInt("ParkPoint") >= NeedPoint()) {
			buyButton.enabled = true;
			buyButton.defaultColor = window.setting.ButtonEnableColor;
		} else {
			buyButton.enabled = false;
			buyButton.defaultColor = window.setting.ButtonDisEnableColor;
		}
	}

	//購入
	public void BuyButton(){
		if (MaxFlg() || PlayerPrefs.GetInt("ParkPoint") < NeedPoint()) {
			return;
		}
		PlayerPrefs.SetInt("ParkPoint", PlayerPrefs.GetInt("ParkPoint") - NeedPoint());
		PlayerPrefs.SetInt("ParkLevel" + ID, Level() + 1);
		//アビリティを集計しなおす
		window.setting.playerControoler.ATK = GetState.GetUnitParam(true, PlayerPrefs.GetInt("unitLevel" + GlobalParam.playerDataIndex));
		window.setting.soundController.SoundPlay(5);
		window.ReflashListPlate();
	}
}
