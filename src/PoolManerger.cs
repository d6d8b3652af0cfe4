/*
 * Pools six kinds of scene objects, each as a prefab plus a fixed-size array of slots. Slots fill
 * lazily: a request instantiates into the first empty slot it reaches or reactivates the first
 * inactive one, and when every slot is in use it instantiates an extra object that is never
 * stored. Release hides an object found in its array and destroys one that is not, so extras are
 * freed for good. Kinds 2 to 6 share InstanceEffObj and HideEff, which hand each object the shared
 * setting so its PoolObjDell can schedule its own release.
 */
using UnityEngine;

public class PoolManerger : MonoBehaviour {
	//スキル攻撃実体
	public GameObject instanceObj1;
	//雑魚ダメージエフェクト
	public GameObject instanceObj2;
	//クリティカルダメージエフェクト
	public GameObject instanceObj3;
	//敵オブジェクト
	public GameObject instanceObj4;
	//遠距離砲撃
	public GameObject instanceObj5;
	//浮き上げ攻撃
	public GameObject instanceObj6;

	//スキル攻撃用プール
	public GameObject[] poolObj1;
	//雑魚ダメージエフェクト
	public GameObject[] poolObj2;
	//クリティカルダメージエフェクト
	public GameObject[] poolObj3;
	//敵オブジェクト
	public GameObject[] poolObj4;
	//遠距離砲撃
	public GameObject[] poolObj5;
	//浮き上げ攻撃
	public GameObject[] poolObj6;

	//ゲームの内で使う外部パラメーターなど
	public SettingManerger setting;
	
	/// <summary>
	/// Kind 1 uses the same slot search but never calls StartShow or assigns setting, so its
	/// release is left to explicit ObjDestroy1 calls.
	/// </summary>
	public GameObject InstangeObj1 (Vector3 vec,Quaternion rotate){
		bool getFlg = false;

		//present ポーラー
		for(int i = 0;i < poolObj1.Length;i++ ){

			//初期化
			if(poolObj1[i] == null){
				GameObject obj =	Instantiate(instanceObj1) as GameObject;
				getFlg = true;
				poolObj1[i] = obj;
				poolObj1[i].transform.position = vec;
				poolObj1[i].transform.rotation = rotate;
				return poolObj1[i];
			}
			if(poolObj1[i].activeSelf != true ){
				poolObj1[i].SetActive(true);
				getFlg = true;
				poolObj1[i].transform.position = vec;
				poolObj1[i].transform.rotation = rotate;
				return poolObj1[i];
			}
		}

		//新しく生成する。
		if(!getFlg){
			GameObject obj = Instantiate(instanceObj1) as GameObject;
			obj.transform.position = vec;
			obj.transform.rotation = rotate;
			return obj;
		}

		return null;
	}

	//Poolから削除だがハイドする
	public void ObjDestroy1(GameObject obj){
		bool getFlg = false;

		//ポーラーの中に入ってたらHide
		for(int i = 0;i < poolObj1.Length;i++ ){
			// Matches by instance ID and skips empty slots, which stay null until first use.
			if(poolObj1[i] != null && obj.GetInstanceID() == poolObj1[i].GetInstanceID() ){
				//ハイド
				obj.SetActive(false);
				getFlg = true;
				break;
			}
		}
		//もしなければデストロイ
		if(!getFlg){
			Destroy(obj);
		}
	}

	public GameObject  InstangeObj2 (Vector3 vec,Quaternion rotate){
		return 	InstanceEffObj(instanceObj2,poolObj2,vec,rotate);
	}
	
	public void ObjDestroy2(GameObject obj){
		HideEff(obj,poolObj2);
	}
	
	public GameObject  InstangeObj3 (Vector3 vec,Quaternion rotate){
		GameObject obj =  InstanceEffObj(instanceObj3,poolObj3,vec,rotate);
		// Kind 3 objects also run GetGold.InstanceGold on every handout, whether reused or new, so
		// the prefab needs a GetGold component as well as PoolObjDell.
		obj.GetComponent<GetGold>().InstanceGold();
		return obj;
	}
	
	public void ObjDestroy3(GameObject obj){
		HideEff(obj,poolObj3);
	}

	public GameObject  InstangeObj4 (Vector3 vec,Quaternion rotate){
		return 	InstanceEffObj(instanceObj4,poolObj4,vec,rotate);
	}	
	public void ObjDestroy4(GameObject obj){
		HideEff(obj,poolObj4);
	}
	
	public GameObject  InstangeObj5 (Vector3 vec,Quaternion rotate){
		return 	InstanceEffObj(instanceObj5,poolObj5,vec,rotate);
	}	
	public void ObjDestroy5(GameObject obj){
		HideEff(obj,poolObj5);
	}
	
	public GameObject  InstangeObj6 (Vector3 vec,Quaternion rotate){
		return 	InstanceEffObj(instanceObj6,poolObj6,vec,rotate);
	}	
	public void ObjDestroy6(GameObject obj){
		HideEff(obj,poolObj6);
	}


	//実体化
	private GameObject InstanceEffObj(GameObject instanceObj,GameObject[] objGroop,Vector3 vec,Quaternion rotate){
		// Example with three slots [active, inactive, null]: index 0 is skipped, index 1 is
		// reactivated and returned, and the null slot stays empty for a later call.
		bool getFlg = false;
		//present ポーラー
		for(int i = 0;i < objGroop.Length;i++ ){
			//初期化
			if(objGroop[i] == null){
				GameObject obj =	Instantiate(instanceObj) as GameObject;
				getFlg = true;
				objGroop[i] = obj;
				objGroop[i].transform.position = vec;
				objGroop[i].transform.rotation = rotate;
				// setting is assigned only when a slot is first filled; a reactivated object keeps
				// the reference it received then.
				objGroop[i].GetComponent<PoolObjDell>().setting = setting;
				objGroop[i].GetComponent<PoolObjDell>().StartShow();

				return objGroop[i];
			}
			if(objGroop[i].activeSelf != true ){
				objGroop[i].SetActive(true);
				getFlg = true;
				objGroop[i].transform.position = vec;
				objGroop[i].transform.rotation = rotate;
				objGroop[i].GetComponent<PoolObjDell>().StartShow();

				return objGroop[i];
			}
		}
		//新しく生成する。
		if(!getFlg){
			// This object is not stored in the array, so HideEff later destroys it instead of
			// hiding it.
			GameObject obj = Instantiate(instanceObj) as GameObject;
			obj.transform.position = vec;
			obj.transform.rotation = rotate;
			obj.GetComponent<PoolObjDell>().setting = setting;
			obj.GetComponent<PoolObjDell>().StartShow();
			return obj;
		}
		return null;
	}
	
	//Poolから削除だがハイドする
	private void HideEff(GameObject obj,GameObject[] objGroop){
		bool getFlg = false;
		
		//ポーラーの中に入ってたらHide
		for(int i = 0;i < objGroop.Length;i++ ){
			// Uses Unity object equality, unlike the instance-ID check in ObjDestroy1; a slot
			// whose object was destroyed compares as null and is skipped.
			if(objGroop[i] != null && obj == objGroop[i] ){
				//ハイド
				obj.SetActive(false);
				getFlg = true;
				break;
			}
		}
		//もしなければデストロイ
		if(!getFlg){
			Destroy(obj);
		}
	}
}
