using UnityEngine;

/// <summary>
/// Sound indices for SoundController.SoundPlay.
/// </summary>
public enum SoundEffectKind {
	WINDOWOPEN = 0,			//ウィンドウを開く
	WINDOWCLOSE = 2,		//ウィンドウを閉じる
	SPECIALATTACK2 = 13,	//必殺技の音 (スキル解放にも使う)
}
