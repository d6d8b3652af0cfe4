// Stand-in for the gesture plug-in: touch and swipe events, raised by the host.
using UnityEngine;

public static class IT_Gesture {
	public delegate void TouchPosHandler (Vector2 pos);
	public delegate void SwipeEndHandler (SwipeInfo sw);

	public static event TouchPosHandler onTouchPosE;
	public static event TouchPosHandler onMouse1E;
	public static event SwipeEndHandler onSwipeEndE;

	// タップ: 触れた位置の通知とマウス押下の通知
	public static void Touch (Vector2 pos)
	{
		if (onTouchPosE != null) onTouchPosE (pos);
		if (onMouse1E != null) onMouse1E (pos);
	}

	public static void Swipe (SwipeInfo sw)
	{
		if (onSwipeEndE != null) onSwipeEndE (sw);
	}

	// ホストのリセット用
	public static void Reset ()
	{
		onTouchPosE = null;
		onMouse1E = null;
		onSwipeEndE = null;
	}
}

public class SwipeInfo {
	public Vector2 startPoint;
	public Vector2 endPoint;

	public SwipeInfo (Vector2 startPoint, Vector2 endPoint)
	{
		this.startPoint = startPoint;
		this.endPoint = endPoint;
	}
}
