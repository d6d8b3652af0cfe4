/*
 * Runs a character-creation screen. On wake it either loads the saved sex and name for the current
 * slot (when GlobalParam.prestageFlg is set) or resets them to defaults, spawns a preview avatar,
 * and fills the face, hair and hair-colour labels from PlayerPrefs. Button handlers cycle those
 * values, write each change straight to PlayerPrefs keyed by GlobalParam.playerDataIndex, and ask
 * the avatar's AvaterBuilder to redraw. Most handlers do nothing while GlobalParam.WindowOpenFlg
 * is true, which lets the edit notice and the yes/no window block the rest of the screen. Update
 * places a particle at each tap and polls the on-screen keyboard for a finished name.
 */
using UnityEngine;

public class UnitBuilDer : MonoBehaviour 
{
	public Vector3 avaterPos;
	public Vector3 avaterRotation;
	public UILabel nameLabel;
	/// <summary>
	/// Name shown in nameLabel and saved under "UnitName" plus the slot index.
	/// </summary>
	string unitName;
	
	public GameObject CharaChangeWindow;
	
	public SoundController soundController;
	
	public Camera _camera;
	public ParticleSystem tapEffect; 
	
	/// <summary>
	/// Last accepted keyboard name, passed as the starting text when the keyboard reopens; null
	/// until a name has been accepted.
	/// </summary>
	string inputUnitName;
	/// <summary>
	/// Non-null only while a name entry is open; Update polls it and sets it back to null once
	/// done.
	/// </summary>
	TouchScreenKeyboard keyboard;
	
	GameObject avaterObj;
	
	/// <summary>
	/// Exactly one of the two is active: index 1 when playerSex is 0, index 0 when it is 1.
	/// </summary>
	public GameObject[] sexChangeButton;
	
	/// <summary>
	/// faceNum and hearNum wrap within 0..4; hearColorNum wraps within 0..27.
	/// </summary>
	int faceNum;
	int hearNum;
	int hearColorNum;
	
	public UILabel faceLabel;
	
	public UILabel heirLabel;
	public UILabel heirColorLabel;
	
	/// <summary>
	/// True in the close-up view (orthographic size 0.5), false in the full view (size 1.2).
	/// </summary>
	bool CameraUP;
	
	public Camera mainCamera;
	
	public GameObject yesNoWindow;
	public GameObject blackFeed;
	
	void Awake()
	{
		// Activated at start; YesButton later plays its TweenAlpha in reverse before the scene
		// change.
		blackFeed.SetActive(true);
		
		soundController.CallBGMChange(0);
		// prestageFlg set means an existing slot is being edited, so saved values are read instead
		// of overwritten.
		if (GlobalParam.prestageFlg==true)
		{
			GlobalParam.playerSex=PlayerPrefs.GetInt("playerSex"+ GlobalParam.playerDataIndex);
			unitName=PlayerPrefs.GetString("UnitName"+ GlobalParam.playerDataIndex);
			
			if (GlobalParam.playerSex==0)
			{
				sexChangeButton[0].SetActive(false);
				sexChangeButton[1].SetActive(true);
			}else{
				sexChangeButton[1].SetActive(false);
				sexChangeButton[0].SetActive(true);
			}
			
		}else{
			
			// A new character starts male with a name chosen by language, and both volume settings
			// are reset to 100.
			sexChangeButton[0].SetActive(false);
			sexChangeButton[1].SetActive(true);
			
			GlobalParam.playerSex=0;
			PlayerPrefs.SetInt("playerSex"+ GlobalParam.playerDataIndex , 0);
			if (GlobalParam.langage==0)
			{
				PlayerPrefs.SetString("UnitName"+ GlobalParam.playerDataIndex , "ストライダー");
			}else{
				
				PlayerPrefs.SetString("UnitName"+ GlobalParam.playerDataIndex , "Strider");
				
			}
			unitName=PlayerPrefs.GetString("UnitName"+ GlobalParam.playerDataIndex);
			PlayerPrefs.SetFloat("BGMVol" ,100);
			PlayerPrefs.SetFloat("SEVol" ,100);
		}
		
		// The avatar has to exist before any face, hair or colour change, because those handlers
		// all call into avaterObj.
		ShowBaseAvater();
		nameLabel.text=unitName;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh slot shows Face-0, Hair-0 and
		// Hair Color-0.
		faceNum=PlayerPrefs.GetInt("QuipedArmer0_"+ GlobalParam.playerDataIndex);
		hearNum=PlayerPrefs.GetInt("QuipedArmer1_"+ GlobalParam.playerDataIndex);
		hearColorNum=PlayerPrefs.GetInt("HeirColor"+ GlobalParam.playerDataIndex);
		faceLabel.text="Face-"+faceNum;
		
		heirLabel.text="Hair-"+hearNum;
		heirColorLabel.text="Hair Color-"+hearColorNum;
		
		// While editing, the notice window opens and WindowOpenFlg blocks the other buttons until
		// CharaChangeYesButton closes it.
		if (GlobalParam.prestageFlg==true)
		{
			CharaChangeWindow.SetActive(true);
			GlobalParam.WindowOpenFlg=true;
		}
	}
	
	void Update () 
	{
	               // プレイヤーがタッチしたら
	   if(Input.GetMouseButtonDown(0))
	   {              
                   /* エフェクトが飛んでくる位置 
                   ワールド座標に変換して格納 
                   カメラから1m前の位置と画面の最遠を結んだ線分の間をつなげた線上
                   */ 
                   Vector3 touchPos = _camera.ScreenToWorldPoint(
                           Input.mousePosition + _camera.transform.forward * 1.0f);
               
                   // エフェクト粒子をタッチした座標に設定
                   tapEffect.transform.position = touchPos; 
                   // エフェクトを発射（個数を引数にとる）
                   tapEffect.Emit(1);
	   }
	   
		// A finished entry is accepted only if it is non-empty and at most 16 characters;
		// otherwise it is dropped and the name stays. keyboard is cleared either way, so a
		// rejected entry needs InputName again.
		if (keyboard != null)
		{
			if (keyboard.done == true)
			{   
				if (keyboard.text != string.Empty)
				{
					if (keyboard.text.Length <= 16)
					{
						unitName=keyboard.text;
						nameLabel.text = unitName;
						PlayerPrefs.SetString("UnitName"+ GlobalParam.playerDataIndex , unitName);
						
						inputUnitName=unitName;
					}
				} 
				keyboard = null;
			}
		}
	}
	
	/// <summary>
	/// Japanese uses the NamePhonePad layout and other languages ASCIICapable; the current unitName
	/// is given as the placeholder.
	/// </summary>
	public void InputName()
	{
		soundController.SoundPlay(0);
		
		if (GlobalParam.langage==0)
		{
			keyboard = TouchScreenKeyboard.Open(inputUnitName, TouchScreenKeyboardType.NamePhonePad , true, false, false, false, unitName);
		}else{
			keyboard = TouchScreenKeyboard.Open(inputUnitName, TouchScreenKeyboardType.ASCIICapable , true, false, false, false, unitName);
		}
	}
	
	/// <summary>
	/// Destroys any earlier preview, loads the male or female base prefab from Resources by
	/// playerSex, calls AverterShow, turns off its PlayerControoler and CharacterControoler
	/// components and starts the Idle state.
	/// </summary>
	void ShowBaseAvater()
	{
		if (avaterObj!= null)
		{
			Destroy(avaterObj);
		}
		
		GameObject unitBodyObj;
		if (GlobalParam.playerSex==0)
		{
			unitBodyObj = Resources.Load("Avater/Base/Player_men")as GameObject;
			avaterObj = (GameObject)Instantiate(unitBodyObj, avaterPos , Quaternion.Euler(avaterRotation) );
			avaterObj.GetComponent<AvaterBuilder> (). AverterShow();
		}else{
			unitBodyObj = Resources.Load("Avater/Base/Player_Garl")as GameObject;
			avaterObj = (GameObject)Instantiate(unitBodyObj, avaterPos , Quaternion.Euler(avaterRotation) );
			avaterObj.GetComponent<AvaterBuilder> (). AverterShow();
		}
		
		avaterObj.GetComponent<PlayerControoler> ().enabled = false;
		avaterObj.GetComponent<CharacterControoler> ().enabled = false;
		
		avaterObj.GetComponent<Animator> (). Play("Idle");
		
	}		
	
	/// <summary>
	/// Flips playerSex, saves it and rebuilds the avatar. In close-up the camera height is set
	/// again, 1.69 for sex 0 and 1.55 for sex 1, because the two bodies get different close-up
	/// heights.
	/// </summary>
	public void SexChange()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			if (GlobalParam.playerSex==0)
			{
				GlobalParam.playerSex=1;
				sexChangeButton[0].SetActive(true);
				sexChangeButton[1].SetActive(false);
			}else{
				GlobalParam.playerSex=0;
				sexChangeButton[0].SetActive(false);
				sexChangeButton[1].SetActive(true);
			}
			PlayerPrefs.SetInt("playerSex"+ GlobalParam.playerDataIndex , GlobalParam.playerSex);
			ShowBaseAvater();
			
			if (CameraUP==true)
			{
				float camera_Y;
				if (GlobalParam.playerSex==0)
				{
					camera_Y=1.69f;
				}else{
					camera_Y=1.55f;
				}
				mainCamera.gameObject.transform.position=new Vector3(mainCamera.gameObject.transform.position.x,camera_Y,mainCamera.gameObject.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Wraps forward: at 4 the next press gives 0. Part index 0 passed to InstanceAvater selects
	/// the face.
	/// </summary>
	public void FaceNextButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			faceNum++;
			if (faceNum>4)
			{
				faceNum=0;
			}

			avaterObj.GetComponent<AvaterBuilder> ().InstanceAvater(0,faceNum);
			faceLabel.text="Face-"+faceNum;
			PlayerPrefs.SetInt("QuipedArmer0_"+ GlobalParam.playerDataIndex  , faceNum);
		}
	}
	
	public void FaceBackButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			faceNum--;
			if (faceNum<0)
			{
				faceNum=4;
			}
			
			avaterObj.GetComponent<AvaterBuilder> ().InstanceAvater(0,faceNum);
			faceLabel.text="Face-"+faceNum;
			PlayerPrefs.SetInt("QuipedArmer0_"+ GlobalParam.playerDataIndex  , faceNum);
		}
	}
	
	public void HeirNextButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			hearNum++;
			if (hearNum>4)
			{
				hearNum=0;
			}

			// Part index 1 is hair; ChangeHearColor runs after the new hair is instanced so the
			// colour is applied to it.
			avaterObj.GetComponent<AvaterBuilder> ().InstanceAvater(1,hearNum);
			heirLabel.text="Hair-"+hearNum;
			PlayerPrefs.SetInt("QuipedArmer1_"+ GlobalParam.playerDataIndex  , hearNum);
			avaterObj.GetComponent<AvaterBuilder> ().ChangeHearColor();
		}
	}
	
	public void HeirBackButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			hearNum--;
			if (hearNum<0)
			{
				hearNum=4;
			}

			avaterObj.GetComponent<AvaterBuilder> ().InstanceAvater(1,hearNum);
			heirLabel.text="Hair-"+hearNum;
			PlayerPrefs.SetInt("QuipedArmer1_"+ GlobalParam.playerDataIndex  , hearNum);
			avaterObj.GetComponent<AvaterBuilder> ().ChangeHearColor();
		}
	}
	
	public void HeirColorNextButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			hearColorNum++;
			// Twenty-eight colours, 0..27; pressing back at 0 gives 27.
			if (hearColorNum>27)
			{
				hearColorNum=0;
			}

			heirColorLabel.text="Hair Color-"+hearColorNum;
			PlayerPrefs.SetInt("HeirColor"+ GlobalParam.playerDataIndex  , hearColorNum);
			// ChangeHearColor takes no argument, so the new value is written to PlayerPrefs before
			// this call.
			avaterObj.GetComponent<AvaterBuilder> ().ChangeHearColor();
		}
	}
	
	public void HeirBackColorButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(0);
			hearColorNum--;
			if (hearColorNum<0)
			{
				hearColorNum=27;
			}

			heirColorLabel.text="Hair Color-"+hearColorNum;
			PlayerPrefs.SetInt("HeirColor"+ GlobalParam.playerDataIndex  , hearColorNum);
			avaterObj.GetComponent<AvaterBuilder> ().ChangeHearColor();
		}
	}
	
	/// <summary>
	/// Toggles between the full view (size 1.2, height 1.22) and the close-up (size 0.5, height by
	/// sex, as in SexChange).
	/// </summary>
	public void CameraChange()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			
			soundController.SoundPlay(0);
			if (CameraUP==true)
			{
				CameraUP=false;
				mainCamera.orthographicSize = 1.2f;
				mainCamera.gameObject.transform.position=new Vector3(mainCamera.gameObject.transform.position.x,1.22f,mainCamera.gameObject.transform.position.z);
			}else{
				CameraUP=true;
				mainCamera.orthographicSize = 0.5f;
				
				float camera_Y;
				if (GlobalParam.playerSex==0)
				{
					camera_Y=1.69f;
				}else{
					camera_Y=1.55f;
				}
				
				mainCamera.gameObject.transform.position=new Vector3(mainCamera.gameObject.transform.position.x,camera_Y,mainCamera.gameObject.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Sets WindowOpenFlg to lock the screen behind the confirm window; NoButton clears it, and
	/// after Yes SeanChange clears it.
	/// </summary>
	public void OKButton()
	{
		if (GlobalParam.WindowOpenFlg==false)
		{
			soundController.SoundPlay(1);
			GlobalParam.WindowOpenFlg=true;
			yesNoWindow.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides the avatar, fades, clears prestageFlg and schedules SeanChange in 2 seconds. Only when
	/// the marker key is missing does it call GetState.GameDataInstance and then set the key, so
	/// later confirmations skip that call.
	/// </summary>
	public void YesButton()
	{
		soundController.SoundPlay(1);
		
		avaterObj.SetActive(false);
		blackFeed.GetComponent<TweenAlpha>().PlayReverse();
		GlobalParam.prestageFlg=false;
		Invoke("SeanChange" , 2);
		
		if (!PlayerPrefs.HasKey("OpningEvenEndFlg"))
		{
			GetState.GameDataInstance();
			PlayerPrefs.SetString("OpningEvenEndFlg" , "trus");
		}
		
	}
	
	public void NoButton()
	{
		soundController.SoundPlay((int)SoundEffectKind.WINDOWCLOSE);
		
		GlobalParam.WindowOpenFlg=false;
		yesNoWindow.SetActive(false);
	}
	
	/// <summary>
	/// Clears WindowOpenFlg before loading "Dungeon" so the flag does not carry into the next
	/// scene.
	/// </summary>
	void SeanChange()
	{
		GlobalParam.WindowOpenFlg=false;
		Application.LoadLevel("Dungeon");
	}
	
	/// <summary>
	/// Closes the edit notice opened in Awake and unlocks the other buttons.
	/// </summary>
	public void CharaChangeYesButton()
	{
		soundController.SoundPlay(1);
		GlobalParam.WindowOpenFlg=false;
		CharaChangeWindow.SetActive(false);
	}
}
