/*
 * Previews and applies a prestige reset. ShowWindow caches the cleared stage and fills labels from
 * GetGem, GetTorejyar, GetSkill and NextStage; DoPreStage starts a three-second flash, then
 * ChangeSeen banks those rewards, wipes run progress in PlayerPrefs and loads UnitBuildSean. Items
 * and skill points count only stages beyond PreStageNum, the best earlier prestige stage.
 */
using UnityEngine;



public class PreStageWindow : MonoBehaviour {

	public 	SettingManerger		setting;
	public 	UILabel				gemLabel;
	public 	UILabel				torejyarLabel;
	public 	UILabel				skillPointLabel;
	public 	UILabel				skillPointNabiLabel;
	public 	UILabel				nextStageLabel;
	/// <summary>
	/// Set by ShowWindow; the reward getters and ChangeSeen read it, so ShowWindow must run before
	/// them.
	/// </summary>
	int							clearStage;
	/// <summary>
	/// Bonus part of the last GetGem result, set as a side effect of that call.
	/// </summary>
	double 						plasGemNum;

	public JugeButtonController jugeButtonController;


	public void ShowWindow () {
		clearStage = PlayerPrefs.GetInt("ClearDansion");
		gemLabel.text = "x" + GlobalParam.NumChangeString(GetGem());
		torejyarLabel.text = "x" + GetTorejyar();
		skillPointLabel.text = "x" + GetSkill();
		nextStageLabel.text = NextStage().ToString();

		// Current only because GetGem, called for the gem label above, has just set it.
		if(plasGemNum > 0){
			gemLabel.text += "(+" + GlobalParam.NumChangeString(plasGemNum) + ")";
		}

		if(GetSkill() <= 0){
			
			// PreStageNum 120 gives (46/25)+1 = 2, so the label names stage 125.
			int nextStep = ((PlayerPrefs.GetInt("PreStageNum") - 74) / 25) + 1;
			if(nextStep < 1) nextStep = 1;
			int nextClear = 75 + (nextStep * 25);
			if(nextClear < 100) nextClear = 100;

			if(GlobalParam.langage == 0){
				skillPointNabiLabel.text = "次のスキルポイントはステージ" + nextClear + "クリアで獲得";
			} else {
				// Unlike the Japanese branch, this prints 75 + nextStep*25 without the 100 floor, so the
				// two languages can show different stages.
				skillPointNabiLabel.text = "Earn the next skill point by clearing Stage " + (75 + (nextStep * 25));
			}
		} else {
			// Float division then truncation: ClearDansion 130 gives 3.24 → 3 → stage 150;
			// ClearDansion 10 gives -1.56 → -1 → 0 → 75 → 100.
			int nextStep = (int)(((PlayerPrefs.GetInt("ClearDansion") - 74) / 25f) + 1);
			if(nextStep < 0) nextStep = 0;
			int nextClear = 75 + (nextStep * 25);
			if(nextClear < 100) nextClear = 100;

			if(GlobalParam.langage == 0){
				skillPointNabiLabel.text = "次のスキルポイントはステージ" + nextClear + "クリアで獲得";
			} else {
				skillPointNabiLabel.text = "Earn the next skill point by clearing Stage " + nextClear;
			}
		}
	}

	double GetGem(){

		// Never below 100 gems before the bonus is added.
		double gemNum = setting.Pow((clearStage / 2f), (1.7f + (clearStage / 10000f)));
		if(gemNum < 100) gemNum = 100;

		// Percent bonus: a base of 100 with abirtyBunas[20] at 10 adds 10, for 110 in all.
		plasGemNum = gemNum * GlobalParam.abirtyBunas[20] / 100;
		gemNum += plasGemNum;
		return gemNum;
	}

	int GetTorejyar(){
		int itemCount = 1;
		if(PlayerPrefs.HasKey("PreStageNum")){
			// clearStage 80 after PreStageNum 60: 31/5 - 11/5 = 6 - 2 = 4 extra, 5 items in all.
			if(PlayerPrefs.GetInt("PreStageNum") < clearStage){
				int extraItems = ((clearStage - 49) / 5) - ((PlayerPrefs.GetInt("PreStageNum") - 49) / 5);
				if(extraItems > 0)  itemCount += extraItems;
			}
		} else {

			int extraItems = ((PlayerPrefs.GetInt("ClearDansion") - 49) / 5);
			if(extraItems > 0)  itemCount += extraItems;
		}
		return itemCount;
	}

	int GetSkill(){
		int skillPoint = 0;

		if(PlayerPrefs.HasKey("PreStageNum")){
			if(PlayerPrefs.GetInt("PreStageNum") < clearStage){

				// clearStage 150 after PreStageNum 100: 76/25 - 26/25 = 3 - 1 = 2 points.
				skillPoint = ((clearStage - 74) / 25) - Mathf.Max(0, ((PlayerPrefs.GetInt("PreStageNum") - 74) / 25));
			}
		} else {
			// With no key GetInt gives 0, so the Max term is 0 and the first prestige earns at
			// least 1, e.g. clearStage 130 gives 2 + 1 = 3.
			skillPoint =((clearStage - 74) / 25) - Mathf.Max(0, ((PlayerPrefs.GetInt("PreStageNum") - 74) / 25)) + 1;
			if(skillPoint <= 0) skillPoint = 1;
		}
		if(skillPoint < 0) skillPoint = 0;

		return skillPoint;
	}

	int NextStage(){
		// ClearDansion 130 gives (5 - 1) * 5 = 20; anything below 50 gives 0.
		int nextStage = ((PlayerPrefs.GetInt("ClearDansion") / 25) - 1) * 5;
		if(nextStage < 0) nextStage = 0;
		return nextStage;
	}


	public void ShowJugeWindow(){
		// Blocks reopening while set; ChangeSeen clears the flag.
		if(!GlobalParam.WindowOpenFlg3){
			setting.soundController.SoundPlay(1);
			jugeButtonController.gameObject.SetActive(true);
			jugeButtonController.ShowJugeButton(0,0,0);
			GlobalParam.WindowOpenFlg3 = true;
		}
	}

	public void DoPreStage(){

		setting.soundController.SoundPlay(10);

		setting.flashEff.SetActive (true);
		setting.flashEff.GetComponent<TweenAlpha>().duration = 3f;
		setting.flashEff.GetComponent<TweenAlpha> ().PlayForward ();

		// The delay matches the flash tween's 3-second duration.
		Invoke("ChangeSeen", 3f);
	}
	 
	void ChangeSeen(){
		
		GlobalParam.nowStep = GlobalParam.STEP.NONE;

		// 与えるべきスキルポイントの計算

		PlayerPrefs.SetInt("PlayerSkillPoint",  PlayerPrefs.GetInt("PlayerSkillPoint") + GetSkill ());

		// 与えるべきジェムの計算

		string haveGemText = PlayerPrefs.GetString("HaveGem");
		// Gems are stored as text; Double.Parse throws if the stored text is not a number.
		double haveGem = System.Double.Parse(haveGemText);
		double getGem = GetGem();
		double sumGem = haveGem + getGem;

		PlayerPrefs.SetString ("HaveGem", sumGem.ToString() );





		// 与えるべき転生アイテムの計算

		PlayerPrefs.SetInt ("HaveTorejyar", GetTorejyar() + PlayerPrefs.GetInt ("HaveTorejyar"));



		// 何層クリアしたかを保存

		if(PlayerPrefs.GetInt ("PreStageNum") < clearStage)
			PlayerPrefs.SetInt ("PreStageNum", clearStage);

		// Wipe this run's progress: pet and unit levels, mission, MP and gold.
		PlayerPrefs.DeleteKey("PetLevel" + GlobalParam.petID);
		PlayerPrefs.DeleteKey("unitLevel" + GlobalParam.playerDataIndex);
		PlayerPrefs.DeleteKey("PreClearMissonID");
		PlayerPrefs.SetFloat("NowMP", 0);
		PlayerPrefs.SetInt("BossApperBar", GlobalParam.clearMaxpoint);
		PlayerPrefs.SetString("SleepBunasGold", "0");
		GlobalParam.haveGold = 0;
		PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());

		GlobalParam.openMenuButtonFlg = false;
		GlobalParam.WindowOpenFlg = false;
		GlobalParam.WindowOpenFlg2 = false;
		GlobalParam.WindowOpenFlg3 = false;
		GlobalParam.prestageFlg = true;

		PlayerPrefs.SetInt ("GiftMissonProgress9", PlayerPrefs.GetInt ("GiftMissonProgress9") + 1);

		//アビリティを削除

		for(int i = 0; i < SkillData.SkillDatas.GetLength(0); i++){
			// These are the same Abirty+index keys SkillListPlate uses for skill levels.
			PlayerPrefs.DeleteKey("Abirty"+i);
		}

		//ペットのアビリティを削除

		for(int i = 0; i < PetData.PetSkillDatas.GetLength(0); i++){
			PlayerPrefs.DeleteKey("PetAbirty"+i);
		}

		// ClearDansion 130 gives NextStage 20, so tier 20.
		if(NextStage() < 10){
			
			PlayerPrefs.SetInt("PrestageBunasNum", 10);
		} else if(NextStage() < 49) { 
			PlayerPrefs.SetInt("PrestageBunasNum", 20);
		} else { 
			PlayerPrefs.SetInt("PrestageBunasNum", 30);
		}

		// The stage is reset only after the rewards, PreStageNum and the PrestageBunasNum tier
		// are saved, since NextStage reads the old value.
		PlayerPrefs.SetInt("ClearDansion", NextStage() );

		// Loaded last, after every PlayerPrefs write above.
		Application.LoadLevel("UnitBuildSean");
	}


}
