/*
 * Schedules this pooled object's release back to the shared pool after a delay chosen by
 * poolObjID; IDs without a case schedule nothing.
 */
using UnityEngine;

public class PoolObjDell : MonoBehaviour {
	//POOLで使うオブジェクトに貼っておいて下さい。
	public int poolObjID;

	/// <summary>
	/// Must be set before the delay ends; PoolManerger assigns it on creation.
	/// </summary>
	public SettingManerger setting;

	public void StartShow () {
		switch(poolObjID){
		case 1:
			Invoke("ObjDestroy1",0.5f);
			break;
		case 2:
			Invoke("ObjDestroy2",2);
			break;
		case 4:
			Invoke("ObjDestroy4",2);
			break;
		case 5:
			Invoke("ObjDestroy5",1.5f);
			break;
		}
	}
	private void ObjDestroy1(){
		setting.Pool.ObjDestroy2(gameObject);
	}
	private void ObjDestroy2(){
		setting.Pool.ObjDestroy3(gameObject);
	}	
	private void ObjDestroy4(){
		setting.Pool.ObjDestroy4(gameObject);
	}	
	private void ObjDestroy5(){
		setting.Pool.ObjDestroy5(gameObject);
	}
}
