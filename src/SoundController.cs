/*
 * Plays sound effects and background music and keeps their mute state in step with the saved
 * "Sound" setting. Awake finds the tagged BGM object in the scene or instantiates one from the
 * prefab, then applies the saved on/off state and volumes to that object, the local effect source
 * and the listener. Music stops and changes run through the SoundUpData coroutine, which lowers
 * the BGM volume a little on each pass while a flag set by CallBGMStop or CallBGMChange is up.
 * GlobalParam.audioFlg is the shared on/off switch that SoundPlay checks before playing.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the clip assigned at startup; CallBGMChange selects the others by index.
	/// </summary>
	public AudioClip[] BGM = new AudioClip[4];
	public AudioClip[] audioSoce;
	public GameObject Lisner;
	public UIButton soundButton;
	private AudioListener lisner;

	public AudioSource		  BGMObj;
	public GameObject         instanceBGMObj;
	public AudioSource		  audio;
	/// <summary>
	/// -1 means no index is blocked; SoundPlay holds the last index here for 0.05 seconds.
	/// </summary>
	private int               lastPlayAudiNum = -1;
	private int               lastPlayEffectAudiNum = -1;

	private bool bgmChangeFlg = false;
	private bool bgmStopFlg   = false;
	private float defaltVolum;
    private float defaltSEVolum;

	//フェードの速さ
	private float fadeSpeed = 1;

	//フェード変動量
	private float vol;

	//BGMの種類
	private int bgmType = -1;

	// Use this for initialization
	void Awake()
	{
        // Saved volumes are on a 0..100 scale; a stored 80 becomes 0.8. An unset key reads as 100.
        defaltVolum = PlayerPrefs.GetFloat("BGMVol", 100) / 100;
        defaltSEVolum = PlayerPrefs.GetFloat("SEVol", 100) / 100;

		GameObject _BGM = GameObject.FindWithTag("BGMObj");		//シーンに存在するBGMObjを取得

		//シーンにBGM用のオブジェクトが存在しない場合
		if(_BGM == null)
		{
			//プレハブを生成する
			var BGMClone =  GameObject.Instantiate(instanceBGMObj) as GameObject;

			#region BGMObj変数の参照設定
			//生成したBGMの持つnotDestroyFlgの値をオンにする
			BGMClone.GetComponent<AudioDontDestroy>().notDestroyFlg = true;
			//生成BGMにAudioSourceがアタッチされているので参照にセットする
			BGMObj = BGMClone.GetComponent<AudioSource>();
			#endregion

			//フェード時に使うためにボリュームを取っておく
			vol = BGMObj.volume;
		}
		else
		{
			#region BGMObj変数の参照設定
			//シーンにBGM用のオブジェクトが存在する場合はそのBGM用のオブジェクトのAudioSourceをセットする
			BGMObj = GameObject.FindWithTag("BGMObj").GetComponent<AudioSource>();
			#endregion
		}
		
		//サウンドリスナーを取得する
		lisner = Lisner.GetComponent<AudioListener>();

		//コンポーネントを取得する
		audio = gameObject.GetComponent<AudioSource>();
		// Any saved value other than "On" counts as off; with no key at all, sound starts on and
		// "On" is saved.
		if (PlayerPrefs.HasKey("Sound"))
		{
			if (PlayerPrefs.GetString("Sound") == "On")
			{
				GlobalParam.audioFlg = true;
				audio.mute = false;
				BGMObj.mute = false;
				// In the scene named UnitBuildSean the button sprite is left unchanged.
				if (Application.loadedLevelName != "UnitBuildSean")
                    soundButton.normalSprite = "btn_sound_on_n";
			}
			else
			{
				GlobalParam.audioFlg = false;
				audio.mute = true;
				BGMObj.mute = true;
				lisner.enabled = false;
				if (Application.loadedLevelName != "UnitBuildSean")
                    soundButton.normalSprite = "btn_sound_off_n";
			}
		}
		else
		{
			PlayerPrefs.SetString("Sound", "On");
			GlobalParam.audioFlg = true;
			audio.mute = false;
			BGMObj.mute = false;
			lisner.enabled = true;
			if (Application.loadedLevelName != "UnitBuildSean")
                soundButton.normalSprite = "btn_sound_on_n";
		}
        // The clip is reassigned only when it differs, so an object that already holds BGM[0] is
        // not touched.
        if (BGMObj.clip != BGM[0])
            BGMObj.clip = BGM[0];

        // These saved volumes replace whatever volume the prefab or scene object had.
        BGMObj.volume = defaltVolum;
        audio.volume = defaltSEVolum;

    }

	/// <summary>
	/// 徐々に音を変える
	/// </summary>
	IEnumerator SoundUpData()
	{
		for (;;)
		{
			// Each pass lowers the volume by deltaTime times fadeSpeed, clamped to 0..1; with
			// fadeSpeed 1 and 0.02-second frames, a volume of 0.8 reaches 0 after 40 passes.
			if(bgmStopFlg)
			{
				//音量を計算
				float fadeStep = Mathf.Clamp01(Time.deltaTime * fadeSpeed);

				//音量をだんだん変える
				BGMObj.volume -= fadeStep;

				if (BGMObj.volume <= 0)
				{
					bgmStopFlg = false;
					// Stopping by name works because every start uses the same string name; the
					// volume then stays at zero until BGMController(true) or BGMChange restores
					// it.
					StopCoroutine("SoundUpData");
				}
			}

			//BGM変更
			if(bgmChangeFlg)
				BGMChange();

			// The step size comes from Time.deltaTime, not from this wait, so fade length follows
			// frame time.
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void SoundSwich()
	{
	    // Turning off mutes both sources and disables the listener; both branches save the choice
	    // so Awake restores it.
	    if (GlobalParam.audioFlg)//オン→オフ
		{
			GlobalParam.audioFlg = false;
			audio.mute = true;
			BGMObj.mute = true;
			lisner.enabled = false;
			PlayerPrefs.SetString("Sound", "Off");
            soundButton.normalSprite = "btn_sound_off_n";
		}
		else//オフ→オン
		{
			GlobalParam.audioFlg = true;
			audio.mute = false;
			BGMObj.mute = false;
			lisner.enabled = true;
			PlayerPrefs.SetString("Sound", "On");
            soundButton.normalSprite = "btn_sound_on_n";
		}
	}

	public void SoundPlay(int audioNum)
	{
		if (GlobalParam.audioFlg)
		{
			// A repeat of the same index within 0.05 seconds is dropped, while a different index
			// plays at once.
			if (lastPlayAudiNum != audioNum)
			{
				lastPlayAudiNum = audioNum;
				audio.PlayOneShot(audioSoce[audioNum]);
				Invoke("SoundPlayFlgDown", 0.05f);
			}
		}
	}

	void SoundPlayFlgDown()
	{
		lastPlayAudiNum = -1;
	}

	void EffectSoundPlayFlgDown()
	{
		lastPlayEffectAudiNum = -1;
	}

	/// <summary>
	/// BGMのON、OFF
	/// </summary>
	public void BGMController(bool swich)
	{
		// Playing again ends a fade and gives back the saved volume; stopping fades through CallBGMStop.
		if (swich)
		{//再生
				bgmStopFlg = false;
				BGMObj.volume = PlayerPrefs.GetFloat("BGMVol", 100) / 100;
				BGMObj.Play();
		}
		else
		{//停止//フェードを入れてから止める
				CallBGMStop();
		}
	}

	/// <summary>
	/// BGMの再生。停止。即時
	/// </summary>
	public void BGMPlayer(bool swich)
	{
		if (swich)//再生
			BGMObj.Play();
		else//停止
			BGMObj.Stop();
	}

	void BGMChange()
	{
		//音量を計算
		float fadeStep = Mathf.Clamp01(Time.deltaTime * fadeSpeed);

		//音量をだんだん変える
		BGMObj.volume -= fadeStep;

		// At zero the clip is swapped, the saved volume is restored and playback restarts before
		// the coroutine ends.
		if (BGMObj.volume <= 0)
		{
			//BGMを入れ替える
			BGMObj.clip = BGM[bgmType];

			//音量をもとに戻す
			BGMObj.volume = PlayerPrefs.GetFloat("BGMVol", 100) / 100;

			BGMObj.Play();
			StopCoroutine("SoundUpData");
			bgmChangeFlg = false;
		}
	}

	/// <summary>
	/// BGMを止める
	/// </summary>
	public void CallBGMStop()
	{
		StartCoroutine("SoundUpData");
		bgmStopFlg = true;
	}

	/// <summary>
	/// BGMを入れ替える
	/// </summary>
	public void CallBGMChange(int _bgmType)
	{
		// bgmType starts at -1, so the first call always starts a fade, and a request for the
		// current type is ignored.
		if(bgmType != _bgmType)
		{
			StartCoroutine("SoundUpData");
			bgmChangeFlg = true;
			bgmType = _bgmType;
		}
	}
}
