using UnityEngine;

/// <summary>
/// Sits on the music prefab. SoundController instantiates it (its Awake runs then) and sets
/// notDestroyFlg afterwards, so the object is kept across scenes from Start on.
/// </summary>
public class AudioDontDestroy : MonoBehaviour {

	//シーンをまたいで残すフラグ
	public bool notDestroyFlg;

	void Start(){
		if(notDestroyFlg){
			DontDestroyOnLoad(gameObject);
		}
	}
}
