/*
 * Runs the pet screen: a header with gold, level, ATK and name, plus a grid of PetListPlate rows,
 * with two tabs that split abilities by whether their PetAbirty key exists in PlayerPrefs.
 * InstanceSkillList builds the grid on its first call and afterwards only refreshes it, and the
 * tab buttons clear instanceFlg to force a rebuild. The buy-count button cycles how many levels
 * one purchase buys and stores it. Name entry opens the on-screen keyboard, which Update polls
 * every frame until it reports done.
 */
using UnityEngine;

public class PetWindow : MonoBehaviour {

	public SettingManerger setting;

	public UILabel goldLabel;

	//プレート表示タイプ
	//0 - レベルアップ
	//1 - アビリティ

	public GameObject generatePlate;

	public GameObject gridObj;
	/// <summary>
	/// False until the grid has been built for the current tab; each tab button clears it.
	/// </summary>
	private bool instanceFlg;

	public UILabel levelLabel;

    public UILabel buyCountLabel;

    public UILabel petNemeLabel;

    public GameObject levelUpPlate;

    private string petName = null;

	public UILabel atkLabel;
    /// <summary>
    /// Non-null only while a name entry is in progress.
    /// </summary>
    private TouchScreenKeyboard keyboard;
    private string inputPetName = null;

	/// <summary>
	/// False on the first tab, which lists abilities without a PetAbirty key, and true on the
	/// second, which lists those with one.
	/// </summary>
	private bool useFlg = false;

    public UIButton [] tabButton;

    void Update()
    {
        if (keyboard != null)
        {
            if (keyboard.done)
            {					
				// Accepts only a non-empty name of at most 16 characters; anything else is
				// dropped, and the keyboard is released either way.
				if(keyboard.text != string.Empty && keyboard.text.Length <= 16){
                    petName = keyboard.text;

					petNemeLabel.text = petName;
					PlayerPrefs.SetString ("PetName"+GlobalParam.petID, petName);

                    // Remembered so the next keyboard opens pre-filled with it.
                    inputPetName = petName;
				}
				
				keyboard = null;
			}
        }
    }

	private void ShowWindow () {
        tabButton[0].defaultColor = setting.ButtonEnableColor;
        tabButton[0].GetComponentInChildren<UILabel>().color = setting.ButtonEnableColor;

        tabButton[1].defaultColor = setting.ButtonDisEnableColor;
        tabButton[1].GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;

		// The buy count is reloaded from PlayerPrefs each time the header is drawn.
		GlobalParam.petLevelUpTime = PlayerPrefs.GetInt("petLevelUpTime");
        if (GlobalParam.langage == 0)
        {
            buyCountLabel.text = "購入数x" + GlobalParam.petLevelUpTime;
        }else{
            buyCountLabel.text = "Buy x" + GlobalParam.petLevelUpTime;
        }
		levelLabel.text = (PlayerPrefs.GetInt("PetLevel" + GlobalParam.petID) + 1).ToString();

		goldLabel.text = GlobalParam.NumChangeString (GlobalParam.haveGold);


		petNemeLabel.text = PlayerPrefs.GetString ("PetName" + GlobalParam.petID);


		atkLabel.text = GlobalParam.NumChangeString(GetState.GetPetATK (PlayerPrefs.GetInt ("PetLevel" + GlobalParam.petID)));
	}
    //プレート生成
    public void InstanceSkillList()
    {

        if (!instanceFlg)
        {
            ShowWindow();

            InstansePlate();

            instanceFlg = !instanceFlg;
			
		} else {
			
			ReflashListPlate ();
		}
		
	}

	public void InstansePlate (){

		// Resetting the announcement counter lets unlock labels queued during this build start
		// again from zero delay.
		GlobalParam.upGreadLabelInstanceCount = 0;




		// Old ability rows go first; the level-up row named petLevelUPSkillPlate is kept and
		// redrawn instead.
		DellListPlate ();

		for (int cnt = 0; cnt < PetData.PetSkillDatas.GetLength (0); cnt++) {

            // Because && binds before ||, this picks abilities with the PetAbirty key on the
            // second tab and without it on the first.
            if (useFlg && PlayerPrefs.HasKey("PetAbirty" + cnt) || (!useFlg && !PlayerPrefs.HasKey("PetAbirty" + cnt))) {
                GameObject plate = Instantiate (generatePlate) as GameObject;
				plate.transform.parent = gridObj.transform;
                plate.transform.localScale = new Vector3 (1, 1, 1);

				plate.GetComponent <PetListPlate>().ID = cnt;
				plate.GetComponent <PetListPlate>().plateType = 1;

				plate.GetComponent <PetListPlate>().petWindow = this;

				plate.GetComponent <PetListPlate>().InstancePlate();

			}
		}

		gridObj.GetComponent <UIGrid> ().enabled = true;
	}

    void DellListPlate()
    {

		PetListPlate[] plates = gridObj.GetComponentsInChildren <PetListPlate>();

		foreach(PetListPlate plate in plates){
		
			if(plate.gameObject.name == "petLevelUPSkillPlate"){
				plate.InstancePlate();
			}else{
		
				Destroy(plate.gameObject);
			}
		}

		// The level-up row is shown only on the first tab.
		if (useFlg) {
			levelUpPlate.SetActive(false);
		}else{
			levelUpPlate.SetActive(true);
		}
		
        return;
    }

	public void SetResetGenerateCount(){
		// Cancelling first keeps a single pending reset, pushed back past the newest queued
		// announcement; with the counter at 3 it fires in 1.5 s.
		CancelInvoke ("ResetGeneratCount");
		Invoke ("ResetGeneratCount", GlobalParam.upGreadLabelInstanceCount * 0.5f);
	}

	private void ResetGeneratCount(){
		GlobalParam.upGreadLabelInstanceCount = 0;
	}

	//プレートリフレッシュ
	public void ReflashListPlate()
    {
        PetListPlate[] plates = gridObj.GetComponentsInChildren<PetListPlate>();

        foreach (PetListPlate plate in plates)
        {
            plate.RefleshFlg = true;
            plate.InstancePlate();
        }

		// Header labels are redrawn after the rows so gold and level match the new state.
		ShowWindow ();
    }

    public void BuyCountButton(){

		setting.soundController.SoundPlay ((int)SoundEffectKind.WINDOWOPEN);

        // Cycles 1, 10, 100, then back to 1; any other value is left as is.
        switch (GlobalParam.petLevelUpTime)
        {
            case 1:
                GlobalParam.petLevelUpTime = 10;
                break;
            case 10:
                GlobalParam.petLevelUpTime = 100;
                break;
            case 100:
                GlobalParam.petLevelUpTime = 1;
                break;
        }

        if (GlobalParam.langage == 0)
        {
            buyCountLabel.text = "購入数x" + GlobalParam.petLevelUpTime;
        }else{
            buyCountLabel.text = "Buy x" + GlobalParam.petLevelUpTime;
        }
        PlayerPrefs.SetInt("petLevelUpTime", GlobalParam.petLevelUpTime);
		// With the grid already built this only refreshes the plates, so their prices reflect the
		// new count.
		InstanceSkillList ();
	}

	public void Tab1Button(){

		setting.soundController.SoundPlay ((int)SoundEffectKind.WINDOWOPEN);

		useFlg = false;
		// Clearing instanceFlg makes InstanceSkillList rebuild the grid for this tab instead of
		// refreshing it.
		instanceFlg = false;

		InstanceSkillList ();

		gridObj.GetComponent <UIGrid> ().enabled = true;



        tabButton[0].defaultColor = setting.ButtonEnableColor;
        tabButton[0].GetComponentInChildren<UILabel>().color = setting.ButtonEnableColor;

        tabButton[1].defaultColor = setting.ButtonDisEnableColor;
        tabButton[1].GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;
	}
	public void Tab2Button(){
		
		setting.soundController.SoundPlay ((int)SoundEffectKind.WINDOWOPEN);
		
		useFlg = true;
		instanceFlg = false;

		InstanceSkillList ();

		gridObj.GetComponent <UIGrid> ().enabled = true;


        tabButton[1].defaultColor = setting.ButtonEnableColor;
        tabButton[1].GetComponentInChildren<UILabel>().color = setting.ButtonEnableColor;

        tabButton[0].defaultColor = setting.ButtonDisEnableColor;
        tabButton[0].GetComponentInChildren<UILabel>().color = setting.ButtonDisEnableColor;
	}

    public void InputName()
    {
        setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);

		if (GlobalParam.langage == 0)
		{
            // Japanese gets the name/phone pad, other languages an ASCII keyboard; the text starts
            // at the last accepted name and petName is the placeholder.
            keyboard = TouchScreenKeyboard.Open(inputPetName, TouchScreenKeyboardType.NamePhonePad, true, false, false, false, petName);
		}else{
            keyboard = TouchScreenKeyboard.Open(inputPetName, TouchScreenKeyboardType.ASCIICapable, true, false, false, false, petName);
		}


    }
}
