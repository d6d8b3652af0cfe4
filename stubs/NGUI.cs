// Stand-in for NGUI, the UI kit: labels, sprites, buttons, sliders, grids, tweens and their event delegates.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// 名前で呼ぶイベント (ボタンの onClick, トゥイーンの onFinished)
[System.Serializable]
public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	// 引数なしのメソッドを呼ぶ (公開かどうかを問わず、基底クラスも探す)
	public void Execute ()
	{
		// 破棄された target は null と等しい
		if (target == null || string.IsNullOrEmpty (methodName)) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type t = target.GetType (); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod (methodName, flags, null, System.Type.EmptyTypes, null);
			if (m == null) continue;
			// 呼んだ先の例外はそのまま通す
			m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return;
		}
	}

	// 呼ばれた側がリストを変えてもよいように写しを回る
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in new List<EventDelegate> (list)) {
			if (del != null) del.Execute ();
		}
	}
}

// 色を持つ UI 部品の基底
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white;
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	// 無効なボタンや非表示のボタンは押されない
	public void OnClick ()
	{
		if (enabled && gameObject.activeInHierarchy) EventDelegate.Execute (onClick);
	}
}

public class UISlider : MonoBehaviour {
	public float value = 1f;
}

// 子を並べるだけの部品: 位置はここでは使わないので何もしない
public class UIGrid : MonoBehaviour {
}

// トゥイーンの基底: 有効な間 Update で進み、終わると止まって onFinished を呼ぶ
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();

	float factor;          // 0 (from) .. 1 (to)
	bool forward = true;   // 進む向き

	public void PlayForward () { Play (true); }

	public void PlayReverse () { Play (false); }

	public void Play (bool forward = true)
	{
		this.forward = forward;
		enabled = true;
	}

	// 今の向きの始点に戻す
	public void ResetToBeginning ()
	{
		factor = forward ? 0f : 1f;
		Sample (factor);
	}

	protected void Update ()
	{
		// Tweens in this stub move linearly and stop once at the end. NGUI's tweener also supports
		// an animation curve, a start delay, and loop or ping-pong styles.
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		factor += forward ? step : -step;
		if (factor >= 1f || factor <= 0f) {
			// 終点: 止めてから通知する
			factor = Mathf.Clamp01 (factor);
			Sample (factor);
			enabled = false;
			EventDelegate.Execute (onFinished);
			return;
		}
		Sample (factor);
	}

	protected abstract void Sample (float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample (float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample (float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	// 同じオブジェクトの UI 部品の透明度を変える
	protected override void Sample (float factor)
	{
		// This stub only changes a widget on the same object, whereas NGUI's TweenAlpha can also
		// fade a panel, and with it the panel's child widgets.
		UIWidget w = GetComponent<UIWidget> ();
		if (w == null) return;
		Color c = w.color;
		c.a = from + (to - from) * factor;
		w.color = c;
	}
}
