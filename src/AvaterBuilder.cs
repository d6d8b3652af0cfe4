using UnityEngine;

public class AvaterBuilder : MonoBehaviour {

	//アバターを持つオブジェクト(ここにパーツにあてはめるマテリアルを変更する)
	public GameObject avetarObj;

	//アバターのパーツようマテリアル
	public Material avaterPartMaterial;

	//足パーツ
	public GameObject[] FootObj;

	//髪パーツ
	public GameObject[] HeiarObj;

	//頭パーツ
	public GameObject[] HeadObj;

	//体のパーツ
	public GameObject[] BodyObj;

	//手のパーツ
	public GameObject[] HandObj;

	//足のパーツ
	public GameObject[] PantsObj;

	//装備中の武器
	public GameObject[] WeaponObj;

	//髪カラーを表示する色番号
	public Color[] color;

	//シーンにアバターをセットする処理
	public void AverterShow(){

		// Slots run from 0 to 6. Face (0), hair (1) and weapon (6) use the saved number as the
		// part number directly. For body, gloves, trousers and boots (2 to 5), the saved number is
		// a row of ItemData.ArmarDatas, and column 0 of that row gives the part number.
		for (int i = 0; i < 7; i++) {							//7回繰り返す

			if (i == 6) {										//i が6ならば
				InstanceAvater (i,PlayerPrefs.GetInt("QuipedArmer" + i + "_" + GlobalParam.playerDataIndex));	//武器アバターを設定する
			} else if (i < 2) {			//iが2より小さいときは
				InstanceAvater(i,PlayerPrefs.GetInt("QuipedArmer" + i + "_" + GlobalParam.playerDataIndex));	//セーブデータからアバターを決める
			}else								//それ以外は
				InstanceAvater(i,ItemData.ArmarDatas[PlayerPrefs.GetInt("QuipedArmer" + i + "_" + GlobalParam.playerDataIndex),0]);	//ItemDataからアバターを決める
			//i が1のときは（頭装備完了時）
			if(i == 1)	ChangeHearColor();				//髪のカラー設定を行う
		}
	}

	//アバターの髪色処理
	public  void ChangeHearColor(){

		//髪の装備中番号からオブジェクトを決め、セーブされた色をマテリアルに適応する
		HeiarObj[PlayerPrefs.GetInt("QuipedArmer1_" + GlobalParam.playerDataIndex)].GetComponent<SkinnedMeshRenderer>().material.color = color[PlayerPrefs.GetInt("HeirColor" + GlobalParam.playerDataIndex)];
	}
	
	//アバター用メッシュ整理(　kind = 部位（0から順番に） , ID = Itemの番号)
	public  void InstanceAvater(int kind,int ID){

		//マテリアルパスの決定
		string Path;
		// A playerSex of 0 picks the male material folder, and any other value picks the female
		// one.
		if (GlobalParam.playerSex == 0) {					//もし、プレイヤーが男性なら
			Path = "Avater/Material/00/Blade_warrior_";		//アバターの部位のマテリアルがあるフォルダ名
		} else {												//でなければ
			Path = "Avater/Material/01/Blade_girl_";		//女性ようファイル名
		}

		//使用パーツの決定
		GameObject[] UseParts;								//部位のまとめを決める用のオブジェクト

		switch (kind) {										//　kind の番号によって変える
			case 0:											//もし0なら
				UseParts = HeadObj;							//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				// The ID is appended as text after "T0". For example, a male body with ID 3 loads
				// "Avater/Material/00/Blade_warrior_Body_T03", and ID 12 gives "Body_T012".
				Path = Path + "Face_T0" + ID;				//頭のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//頭のマテリアルを適応
				break;										//終わったので抜ける
			case 1:											//1なら
				UseParts = HeiarObj;						//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				Path = Path + "Hair_T0" + ID;				//髪のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//髪のマテリアルを適応
				break;										//終わったので抜ける
			case 2:											//2なら
				UseParts = BodyObj;							//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				Path = Path + "Body_T0" + ID;				//胴のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//鎧のマテリアルを適応
				break;										//終わったので抜ける
			case 3:											//3なら
				UseParts = HandObj;							//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				Path = Path + "Gloves_T0" + ID;				//手のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//手のマテリアルを適応
				break;										//終わったので抜ける
			case 4:											//4なら
				UseParts = PantsObj;						//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				Path = Path + "Trousers_T0" + ID;			//ズボンのマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//ズボンのマテリアルを適応
				break;										//終わったので抜ける
			case 5:											//5なら
				UseParts = FootObj;							//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				Path = Path + "Boots_T0" + ID;				//足のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//足のマテリアルを適応
				break;										//終わったので抜ける
			case 6:											//6なら
				UseParts = WeaponObj;						//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクト
				// The weapon material path is the same for both sexes.
				Path = "Avater/Material/Weapon/Blade_weapon_T0" + ID;//武器のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//武器のマテリアルを適応
				break;										//終わったので抜ける
			default:										//それ以外(6より大きい)なら
				UseParts = WeaponObj;						//パーツのおぶくてくを整理したものを部位のまとめを決める用のオブジェクトを持つ
				Path = Path + "Boots_T0" + ID;				//足のマテリアル場所を変える
				avaterPartMaterial = Resources.Load(Path) as Material;	//足のマテリアルを適応
				break;										//終わったので抜ける
		}

		//部分整理オブジェクトの表示
		for (int i = 0; i < UseParts.GetLength (0); i++) {	//部分整理オブジェクトを持つ箱の数分繰り返す
		
			// Only the part at index ID is shown and given the material. Every other part is
			// hidden and stripped, so an ID beyond the array hides the whole slot.
			if(i == ID) {									//現在の番号が変更したデータの部分番号となる場合
				UseParts [i].SetActive (true);				//部分整理オブジェクトを表示する
				UseParts [i].GetComponent<SkinnedMeshRenderer> ().material = avaterPartMaterial;	//マテリアルを現在の部分整理オブジェクトに適応する
			} else {										//違えばば(部位番号が無い場合は必ずこっちに入る)
				UseParts [i].SetActive (false);				//部分整理オブジェクト非表示
				UseParts [i].GetComponent<SkinnedMeshRenderer> ().material = null;	//マテリアルを外す
			}
		}
	}
}
