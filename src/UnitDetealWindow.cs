/*
 * Fills a unit detail panel from PlayerPrefs and GlobalParam: name, attack, level, gold, icons for
 * four equipped armour slots and the skill plates. It also cycles the purchase multiplier
 * GlobalParam.playerLevelUpTime through 1, 10 and 100, and opens the item window for one armour
 * slot, guarded by GlobalParam.WindowOpenFlg2.
 */
using UnityEngine;

public class UnitDetealWindow : MonoBehaviour 
{
	public SettingManerger setting;
	
	public UILabel goldLabel;
	
	public SkillListPlate[] skillPlate;
	
	public UILabel levelLabel;
	
	public UILabel buyCountLabel;
	
	public UIButton[] armerSprite;

	public UILabel UnitNameLabel;
	public UILabel ATKLabel;
	
	public ItemWindowControoler itemWindowControoler;
	
	void Awake()
	{
		// The multiplier key has no slot index, so every slot shares it.
		GlobalParam.playerLevelUpTime =PlayerPrefs.GetInt("playerLevelUpTime");
		if (GlobalParam.langage==0)
		{
			buyCountLabel.text="購入数x"+GlobalParam.playerLevelUpTime;
		}else{
			buyCountLabel.text="Buy x"+GlobalParam.playerLevelUpTime;
		}
	}
	
	public void ShowUnitDetealWindow()
	{
		UnitNameLabel.text=PlayerPrefs.GetString("UnitName"+ GlobalParam.playerDataIndex);
		ATKLabel.text=GlobalParam.NumChangeString(setting.playerControoler.ATK);
		
		if (GlobalParam.langage==0)
		{
			buyCountLabel.text="購入数x"+GlobalParam.playerLevelUpTime;
		}else{
			buyCountLabel.text="Buy x"+GlobalParam.playerLevelUpTime;
		}
		
		// The stored level is zero-based; a stored 4 shows as 5.
		levelLabel.text=(PlayerPrefs.GetInt("unitLevel"+ GlobalParam.playerDataIndex)+1)+"";
		goldLabel.text=(GlobalParam.NumChangeString(GlobalParam.haveGold));
		
		// Slots 2..5 map to armerSprite[0..3]. The sprite number is ArmarDatas[id,0] +
		// (ArmarDatas[id,1] - 2) * 8; for example 3 and 4 give 3 + 16 = 19, so "armar_19".
		for (int i=2;i<6;i++)
		{
			armerSprite[i-2].normalSprite="armar_"+(ItemData.ArmarDatas[PlayerPrefs.GetInt("QuipedArmer"+i+"_"+ GlobalParam.playerDataIndex),0]+(ItemData.ArmarDatas[PlayerPrefs.GetInt("QuipedArmer"+i+"_"+ GlobalParam.playerDataIndex),1]-2)*8);
		}
		
		InstanceSkillList();
	}
	
	public void InstanceSkillList()
	{
		
		// Reset before the plates rebuild; the count is read back only after every plate has run
		// InstancePlate, and the badge shows only when it is above 0.
		GlobalParam.skillBage=0;
		
		for (int i=0;i<skillPlate.Length;i++)
		{
			// Null entries in skillPlate are skipped.
			if (skillPlate[i]!=null)
			{
				skillPlate[i].InstancePlate();
			}
		}
		
		if (GlobalParam.skillBage>0)
		{
			setting.skillBage.gameObject.SetActive(true);
			setting.skillBage.text=GlobalParam.skillBage+"";
		}else{
			
			setting.skillBage.gameObject.SetActive(false);
		}
	}
	
	public void BuyCountButton()
	{
		setting.soundController.SoundPlay(0);
		// Any value other than 1, 10 or 100 is left unchanged. The skill list is rebuilt and the
		// value saved after the change.
		switch(GlobalParam.playerLevelUpTime)
		{
			
			case 1:
			GlobalParam.playerLevelUpTime=10;
			break;
			
			case 10:
			GlobalParam.playerLevelUpTime=100;
			break;
			
			case 100:
			GlobalParam.playerLevelUpTime=1;
			break;
		}
		
		if (GlobalParam.langage==0)
		{
			buyCountLabel.text="購入数x"+GlobalParam.playerLevelUpTime;
		}else{
			buyCountLabel.text="Buy x"+GlobalParam.playerLevelUpTime;
		}
		InstanceSkillList();
		PlayerPrefs.SetInt("playerLevelUpTime" , GlobalParam.playerLevelUpTime);
	}
	
	/// <summary>
	/// The argument 2..5 matches the QuipedArmer key number of the slot; while WindowOpenFlg2 is
	/// true further opens are ignored.
	/// </summary>
	public void OpenArmer1Window()
	{
		if (GlobalParam.WindowOpenFlg2==false)
		{
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			GlobalParam.WindowOpenFlg2=true;
			itemWindowControoler.gameObject.SetActive(true);
			itemWindowControoler.GeneratePlate(2);
		}
	}
	
	public void OpenArmer2Window()
	{
		if (GlobalParam.WindowOpenFlg2==false)
		{
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			GlobalParam.WindowOpenFlg2=true;
			itemWindowControoler.gameObject.SetActive(true);
			itemWindowControoler.GeneratePlate(3);
		}
	}
	
	public void OpenArmer3Window()
	{
		if (GlobalParam.WindowOpenFlg2==false)
		{
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			GlobalParam.WindowOpenFlg2=true;
			itemWindowControoler.gameObject.SetActive(true);
			itemWindowControoler.GeneratePlate(4);
		}
	}
	
	public void OpenArmer4Window()
	{
		if (GlobalParam.WindowOpenFlg2==false)
		{
			setting.soundController.SoundPlay((int)SoundEffectKind.WINDOWOPEN);
			GlobalParam.WindowOpenFlg2=true;
			itemWindowControoler.gameObject.SetActive(true);
			itemWindowControoler.GeneratePlate(5);
		}
	}
}
