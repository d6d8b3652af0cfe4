/*
 * Fills a window with item plates for one item kind. GeneratePlate sets the title by language,
 * removes old plates and restores the grid's first-recorded position. It then creates a plate for
 * each saved item among that kind's eight IDs, linking it to the detail window before calling
 * InstancePlate. CloseButton plays a sound and hides the window.
 */
using UnityEngine;

public class ItemWindowControoler : MonoBehaviour {
	public GameObject generatePlate;
	public GameObject gridObj;
	public UnitDetealWindow unitDetealWindowControoler;
	public GameObject startPlate;
	public UILabel titleLabel;
	private Vector3 defaltVec;
	private bool instanceFlg = false;
	public float margin = 0.4415f;//プレートの間隔
	private int type;


	public void GetDefaltPos(){
		defaltVec = gridObj.transform.position;
	}



	public void GeneratePlate(int kindNum){

		if(GlobalParam.langage == 0){
			titleLabel.text = ItemData.ItemKindNameJp[kindNum];
		}else{
			titleLabel.text = ItemData.ItemKindNameEn[kindNum];
		}

		int widgetNum = 0;
		DellListPlate();

		// The grid position is recorded only once, so later calls return to that first position.
		if(!instanceFlg){
			GetDefaltPos();
			instanceFlg = true;
		}
		gridObj.transform.position = defaltVec;
		gridObj.GetComponent<UIGrid>().enabled = true;

		// Each kind owns eight IDs counted from kind 2, so kind 3 gives IDs 8 to 15.
		for(int i = (kindNum - 2) * 8;i< ((kindNum - 2) * 8) + 8;i++){
			// widgetNum counts only placed plates, so unsaved IDs leave no gaps in the stacked
			// list.
			if(PlayerPrefs.HasKey("ArmarLevel"+i)){
				GameObject instanceObje = (GameObject)Instantiate(generatePlate);

				instanceObje.transform.parent = gridObj.transform;
				instanceObje.transform.localScale = new Vector3(1,1,1);

				//開始プレートの位置を基準に、子エントリの座標を決定
				Vector3 platePos = new Vector3(
					startPlate.transform.position.x,
					startPlate.transform.position.y - widgetNum * margin,
					startPlate.transform.position.z
				);

				instanceObje.transform.position = platePos;
				instanceObje.GetComponent<ItemPlate>().unitDetealWindow = unitDetealWindowControoler;
				instanceObje.GetComponent<ItemPlate>().setting = unitDetealWindowControoler.setting;
				instanceObje.GetComponent<ItemPlate>().itemID = i;
				instanceObje.GetComponent<ItemPlate>().InstancePlate ();
				widgetNum++;
			}
		}



	}



	private void DellListPlate(){
		ItemPlate[] ItemPlates = gridObj.GetComponentsInChildren<ItemPlate>();

		foreach (ItemPlate ip in ItemPlates){
			// The start plate stays because new plates are positioned from it.
			if(ip.gameObject.name != "StartPlate"){
				Destroy(ip.gameObject);
			}
		}
	}
	public void CloseButton(){
		unitDetealWindowControoler.setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		gameObject.SetActive(false);
		GlobalParam.WindowOpenFlg2 = false;

	}
}
