/*
 * Holds scene references assigned in the Inspector, which other components reach either through
 * their own field or by finding the object tagged Setting, as ADController does; it also adds two
 * double-precision math helpers.
 */
using UnityEngine;

public class SettingManerger : MonoBehaviour {
	//手動で設定
	public SoundController soundController;
	public BattleView battleView;
	public BattleControoler battleControoler;
	public GameContorooler gameControoler;

	public GameObject[] attackEff;
	public PoolManerger Pool;
	public ArratWindow arratWindow;
	public GameObject flashEff;
	public GameObject UpGreadLabel;
	public PetControoler petControoler;
	public PlayerSkillWindow playerSkillWindow;
	
	public MagicControoler magicControoler;
	
	public GameObject petSkillAttackEff;

	
	public GameObject magicButton;
	
	public TyutorealControoler tyutorealControoler;
	public GameObject autoButton;

	public YouseiWindow youseiWindow;
	public SettingWindow settingWindow;

	public ADController adControoler;
	/// <summary>
	/// ADController toggles elements 0 and 1 together as the ad-loading indicator, so this array
	/// needs at least two entries.
	/// </summary>
	public GameObject[] adLoadObj;

	[Header("----------------- playerControoler系 ---------------------")]
	public PlayerControoler playerControoler;

	public GameObject guardEff;
	public GameObject counterEff;
	public GameObject[] MagicObj;

	public GameObject jumpAttackEff;



	public UILabel counterChainLabel;
	public GameObject counterChainObj;

	public GameObject magicCercle;

	public GameObject prestagePowerEff;
	public GameObject prestagePowerEffInstanceObj;
	
	public Color[] chainColor;
	
	public UILabel skillBage;
	public UILabel weaponBage;

	[Header("------------ enemycontrooler関連 -------------------")]

	public EnemyControoler[] enemyControoler;
	public GameObject dropGem;
	public Vector3[] enemyPos;
	public GameObject torejyarBox;

	public EnergyBar[] energyBar;
	public EnergyBarToolkit.EnergyBarFollowObject[] energyBarFollowObject;
	public UISlider bossHPBar;
	public UILabel bossHPBarLabel;

	[Header("------------ battleControoler関連 -------------------")]
	
	public GameObject[] enemyObj;
	public GameObject bossEnemyObj;
	public GameObject[] bossBattleButton;
	public Vector3 bossPos;

	[Header("------------ カラー関連 -------------------")]
	public Color ButtonEnableColor;
	public Color ButtonDisEnableColor;
	public Color ButtonActiveColor;

	/// <summary>
	/// Widens both floats to double before System.Math.Pow, so a result such as Pow(10, 40) = 1e40
	/// fits where a float would overflow past about 3.4e38.
	/// </summary>
	public double Pow(float baseNum,float bekijyou){
		double bekijyouKekka = System.Math.Pow(baseNum, bekijyou);
		return bekijyouKekka;
	}

	/// <summary>
	/// Rounds toward negative infinity: Floor(2.7) is 2 and Floor(-2.3) is -3.
	/// </summary>
	public double Floor(double baseNum){
		double kaisijyo = System.Math.Floor(baseNum);
		return kaisijyo;
	}


}
