/*
 * Helpers that create GameObjects, attach components and bind button clicks to named methods, used
 * by the scene builders. Add, Label, Sprite and Button all go through Obj, so parenting and the
 * active flag are handled the same way for each of them.
 */
using UnityEngine;

// シーンとプレハブをコードで組み立てる小さな道具
public static class Build
{
	// 子オブジェクトを作る(parent が null ならシーンの直下)
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	// 部品を付けた子オブジェクトを作る
	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Add<UILabel>(name, parent, active);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, bool active = true)
	{
		return Add<UISprite>(name, parent, active);
	}

	// ボタンの onClick を target の method に結ぶ
	public static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method, string text = null, bool active = true)
	{
		UIButton button = Add<UIButton>(name, parent, active);
		// The delegate binds by method name, so the string must match a method on target. A null
		// target adds no handler, which leaves room for a later Bind.
		if (target != null) button.onClick.Add(new EventDelegate(target, method));
		if (text != null) Label(name + "Label", button.gameObject, text);
		return button;
	}

	// 既にあるオブジェクトにボタンを付ける
	public static UIButton Bind(GameObject go, MonoBehaviour target, string method)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (button == null) button = go.AddComponent<UIButton>();
		// Each call appends another delegate, so binding the same method twice runs it twice.
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	public static T Tween<T>(GameObject go, float duration = 0.25f) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		// Tweens start disabled so they do not play on creation; the default duration is 0.25 s.
		tween.enabled = false;
		return tween;
	}

	// 空のプレハブ(シーンの外)
	public static GameObject Prefab(string name)
	{
		return Host.Prefab(name);
	}
}
