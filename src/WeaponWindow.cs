/*
 * Runs the weapon upgrade window. InstanceSkillList builds the ability rows once and later only
 * refreshes them. ShowWindow writes the level, gem count and weapon name. WeaponChange swaps the
 * weapon model after an evolution and forces a rebuild. Rows are WeaponListPlate clones under
 * gridObj, and every rebuild or refresh re-enables its UIGrid to lay them out again. Weapon state
 * is read from PlayerPrefs keys shared with WeaponListPlate.
 */
using UnityEngine;

/// <summary>
/// 武器ウィンドウ
/// </summary>
public class WeaponWindow : MonoBehaviour
{
	public SettingManerger setting;		//設定用インスタンス
	public WeaponListPlate[] weaponListPlate;	//武器情報リスト
	public UILabel goldLabel;			//必要ジェム
	public GameObject generatePlate;	//生成武器情報リスト
	public GameObject gridObj;			//リスト格納用

	/// <summary>
	/// Cleared by WeaponChange so that the next InstanceSkillList rebuilds the rows for the new
	/// weapon.
	/// </summary>
	private bool instanceFlg;		//リスト生成済みかを判定

	public UILabel levelLabel;		//レベル
	public UILabel weaponNemeLabel;	//武器ネーム

	//ウィンドウを埋める
	void ShowWindow ()
	{
		//レベル表示
		levelLabel.text = (PlayerPrefs.GetInt ("WeapnLevel" + GlobalParam.playerDataIndex) + 1).ToString ();

		//ジェム表示
		goldLabel.text = GlobalParam.NumChangeString(GlobalParam.haveGem);

		//武器名更新
		if(GlobalParam.langage==0)
		{
			weaponNemeLabel.text = ItemData.WeaponNameJP [PlayerPrefs.GetInt ("QuipedArmer6_"+GlobalParam.playerDataIndex)];
		}
		else
		{
			weaponNemeLabel.text = ItemData.WeaponNameEN[PlayerPrefs.GetInt ("QuipedArmer6_"+GlobalParam.playerDataIndex)];
		}
	}
	
	/// <summary>
	///  リストを生成
	/// </summary>
	public void	InstanceSkillList()
	{
		//リスト未生成の場合
		if (!instanceFlg) {
			InstansePlate ();
			instanceFlg = true;

			//ウィンドウを埋める
			ShowWindow ();
		} else {
            //リスト生成済みの場合
            ReflashListPlate();
		}
	}


	/// <summary>
	/// リスト要素生成
	/// </summary>
	public void InstansePlate ()
	{
		//前に生成したリスト要素を削除
		DellListPlate();
		
		// The range starts at column 6 of the equipped weapon and spans column 5 rows; for
		// example, start 12 and count 4 cover abilities 12 to 15. A row becomes a plate only when
		// its column 7 equals WeponNum.
		for (int i = (int)ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_"+GlobalParam.playerDataIndex), 6] ; i <(int)(ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_"+GlobalParam.playerDataIndex), 6] + ItemData.WeaponDatas[PlayerPrefs.GetInt("QuipedArmer6_"+GlobalParam.playerDataIndex), 5]) ; i++) {

			if(ItemData.WeaponSkillDatas[i , 7] == PlayerPrefs.GetInt("WeponNum"))
			{
				//生成
				GameObject wPlate = Instantiate (generatePlate);

				//ウィンドウの子要素にする
				wPlate.transform.parent = this.gridObj.transform;
				wPlate.transform.localScale = new Vector3 (1f, 1f, 1f); //スケール1
				
				//攻撃スキルか固有能力かを設定
				wPlate.GetComponent<WeaponListPlate> ().plateType = 1;
				
				//親インスタンスを指定
				wPlate.GetComponent<WeaponListPlate> ().weaponWindow = this;
				
				//ID
				wPlate.GetComponent<WeaponListPlate> ().ID = i;
				
				//情報取得，表示
				wPlate.GetComponent<WeaponListPlate> ().InstancePlate ();
				
			}
		}

		//リスト要素を整列させる
		this.gridObj.GetComponent<UIGrid> ().enabled = true;
	}


	/// <summary>
	/// リスト要素削除
	/// </summary>
	void DellListPlate ()
	{
		//削除
		WeaponListPlate[] plates = gridObj.GetComponentsInChildren<WeaponListPlate> ();
		foreach (WeaponListPlate plate in plates)
		{
			// The plate named WeaponLevelUPSkillPlate is kept and refreshed; every other plate is
			// destroyed before the rebuild.
			if(plate.gameObject.name == "WeaponLevelUPSkillPlate")
			{//ダメショップのみ更新
				plate.InstancePlate();
			}
			else
			{
				Destroy (plate.gameObject);
			}
		}
	}


	/// <summary>
	/// リスト更新
	/// </summary>
	public void	ReflashListPlate()
	{
		WeaponListPlate[] plates = gridObj.GetComponentsInChildren<WeaponListPlate> ();
		foreach (WeaponListPlate plate in plates)
		{
			//情報更新
			plate.InstancePlate();	
		}

		//並び順を修正
		gridObj.GetComponent<UIGrid>().enabled = true;
		
		//ウィンドウを埋める
		ShowWindow ();
	}

	//同時成長ボタン
	public void BuyCountButton ()
	{
		// Cycles 1 to 10 to 100 and back to 1; any other value is left unchanged.
		switch (GlobalParam.weponLevelUpTime) {
		case 1:
			GlobalParam.weponLevelUpTime = 10;
			break;
		case 10:
			GlobalParam.weponLevelUpTime = 100;
				break;
		case 100:
			GlobalParam.weponLevelUpTime = 1;
				break;
		}
		//表示更新
		InstanceSkillList ();
		
		PlayerPrefs.SetInt ("weponLevelUpTime", GlobalParam.weponLevelUpTime);
	}

	//武器変更
	public void WeaponChange()
	{
		//ゲームコントローラｰについている武器を変更

		setting.gameControoler.weaponObj.SetActive (true);
		// DoButton hid the old model; it is destroyed here and replaced by the prefab for the
		// equipped weapon number from Resources.
		Destroy (setting.gameControoler.weaponObj);
		GameObject _prefab = Resources.Load ("Weapon/Weapon@T" + PlayerPrefs.GetInt ("QuipedArmer6_"+GlobalParam.playerDataIndex)) as GameObject;
		setting.gameControoler.weaponObj = GameObject.Instantiate (_prefab) as GameObject;

		// Allows presses on the weapon rows again, which DoButton blocked during the evolution.
		GlobalParam.WindowOpenFlg2 = false;

		//プレイヤー武器更新
		setting.playerControoler.GetComponent<AvaterBuilder> ().AverterShow ();

		//武器ウィンドウのリスト再生成フラグをtrue
		this.instanceFlg= false;

		//武器ウィンドウリスト生成
		InstanceSkillList ();

		//リスト要素を整列
		Invoke ("GridTrue" , 0.1f);
	}

	//リスト要素を整列
	void GridTrue ()
	{
		this.gridObj.GetComponent<UIGrid> ().enabled = true;
	}


}
