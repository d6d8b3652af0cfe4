/*
 * Backs the settings screen: LoadSetting copies stored PlayerPrefs values into the labels, the
 * GlobalParam flags, the private volume fields and the vSync setting, and each button handler
 * steps or toggles one value, then saves and applies it at once. Every handler except CloseHelp
 * does nothing while GlobalParam.WindowOpenFlg is set; ShowHelpObj sets that flag and CloseHelp
 * clears it.
 */
using UnityEngine;

public class SettingWindow : MonoBehaviour {
	public UILabel bgmVol;
	public UILabel seVol;

	public SettingManerger setting;
	
	private float BGMVol;
	private float SEVol;

	public UILabel enemyAttackButtonLavel;
	
	public UILabel effectLavel;

	public UILabel LowEnergyLavel;

	public GameObject helpObj;

	private string helpTextJP = "操作説明\n\n[攻撃]\nタップ\n\n[ブロック]\n右か左にスワイプ\n\n[回避]\n下にスワイプ\n\n[カウンター(ブロック)]\n赤い光が消える瞬間にブロックする\n\n[カウンター(回避)]\n青い光が消える瞬間に回避する";

	private string helpTextEN = "Play Manual\n\n[Normal Attack]\nTap\n\n[Block]\nSwipe right or left\n\n[Dodge]\nSwipe down\n\n[Counter (Block)]\nBlock at the moment the red light disappears\n\n[Counter (Dodge)]\nDodge it at the moment the blue light disappears.";

	/// <summary>
	/// Must run before the volume buttons, since they step the private fields rather than rereading
	/// PlayerPrefs. Missing keys read as 0, so a first run shows volumes of 0, enemy attacks ON,
	/// effects ON and low-energy OFF.
	/// </summary>
	public void LoadSetting(){
		//サウンド
		BGMVol = PlayerPrefs.GetFloat("BGMVol");
		bgmVol.text = BGMVol.ToString();
		SEVol = PlayerPrefs.GetFloat("SEVol");
		seVol.text = SEVol.ToString();

		//エネミー攻撃
		if(PlayerPrefs.GetInt("EnemyAttackFlg") == 0){
			enemyAttackButtonLavel.text = "ON";
			GlobalParam.enemyAttackFlg = true;
		}else{
			enemyAttackButtonLavel.text = "OFF";
			GlobalParam.enemyAttackFlg = false;
		}

		//エフェクト
		if(PlayerPrefs.GetInt("LowEffectFlg") == 0){
			effectLavel.text = "ON";
			GlobalParam.lowEffectFlg = false;
		}else{
			effectLavel.text = "OFF";
			GlobalParam.lowEffectFlg = true;
		}
		//電池モード
		//vSyncCount　0　ON1　OFF
		if(PlayerPrefs.GetInt("LowEnergyFlg") == 0){
			LowEnergyLavel.text = "OFF";
			QualitySettings.vSyncCount = 1;
		}else{
			LowEnergyLavel.text = "ON";
			QualitySettings.vSyncCount = 0;
		}
	}
	public void BGMVolNuinas(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			// Steps by 10 and clamps to 0..100 before saving; the AudioSource volume is that value
			// divided by 100, so 30 - 10 = 20 gives 0.2 and 0 - 10 clamps back to 0.
			BGMVol -= 10;
			if(BGMVol < 0)BGMVol = 0;
			PlayerPrefs.SetFloat("BGMVol",BGMVol);
			bgmVol.text = BGMVol.ToString();
			setting.soundController.BGMObj.volume = BGMVol/100;
		}
	}
	public void BGMVolPlus(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			BGMVol += 10;
			if(BGMVol > 100)BGMVol = 100;
			PlayerPrefs.SetFloat("BGMVol",BGMVol);
			bgmVol.text = BGMVol.ToString();
			setting.soundController.BGMObj.volume = BGMVol/100;
		}
	}
	public void SEVolNuinas(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			SEVol -= 10;
			if(SEVol < 0)SEVol = 0;
			PlayerPrefs.SetFloat("SEVol",SEVol);
			seVol.text = SEVol.ToString();
			setting.soundController.audio.volume = SEVol/100;
		}
	}
	public void SEVolPlus(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			SEVol += 10;
			if(SEVol > 100)SEVol = 100;
			PlayerPrefs.SetFloat("SEVol",SEVol);
			seVol.text = SEVol.ToString();
			setting.soundController.audio.volume = SEVol/100;
		}
	}

	public void EnemyAttackFlg(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			if(GlobalParam.enemyAttackFlg){
				GlobalParam.enemyAttackFlg = false;
				enemyAttackButtonLavel.text = "OFF";
				PlayerPrefs.SetInt("EnemyAttackFlg",1);
				// Turning enemy attacks off also resets a running counter chain to 0 and plays its
				// tweens in reverse; a chain already at 0 skips the tweens.
				if(GlobalParam.counterChain > 0){
					GlobalParam.counterChain = 0;
					setting.counterChainObj.GetComponent<TweenScale>().PlayReverse();
					setting.counterChainObj.GetComponent<TweenPosition>().PlayReverse();
				}
			}else{
				GlobalParam.enemyAttackFlg = true;
				enemyAttackButtonLavel.text = "ON";
				PlayerPrefs.SetInt("EnemyAttackFlg",0);
			}
		}
	}

	public void LowEffectFlg(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			if(GlobalParam.lowEffectFlg){
				GlobalParam.lowEffectFlg = false;
				effectLavel.text = "ON";
				PlayerPrefs.SetInt("LowEffectFlg",0);
			}else{
				GlobalParam.lowEffectFlg = true;
				effectLavel.text = "OFF";
				PlayerPrefs.SetInt("LowEffectFlg",1);
			}
		}
	}
	public void LowEnergyFlg(){
		if(!GlobalParam.WindowOpenFlg){
			setting.soundController.SoundPlay(0);
			// Takes the current mode from PlayerPrefs rather than a field, so the toggle follows
			// whatever was last stored.
			if(PlayerPrefs.GetInt("LowEnergyFlg") == 0){
				LowEnergyLavel.text = "ON";
				PlayerPrefs.SetInt("LowEnergyFlg",1);
				QualitySettings.vSyncCount = 0;
			}else{
				LowEnergyLavel.text = "OFF";
				PlayerPrefs.SetInt("LowEnergyFlg",0);
				QualitySettings.vSyncCount = 1;
			}
		}
	}
	
	public void ShowHelpObj(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			helpObj.SetActive(true);
			// langage 0 picks the Japanese text; any other value gets English.
			if(GlobalParam.langage == 0){
				helpObj.GetComponent<UILabel>().text = helpTextJP;
			}else{
				helpObj.GetComponent<UILabel>().text = helpTextEN;
			}
		}
	}
	public void CloseHelp(){
		// Clears the shared flag unconditionally, which re-enables every gated handler in this
		// class.
		GlobalParam.WindowOpenFlg = false;
		helpObj.SetActive(false);
	}
}
