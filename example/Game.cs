/*
 * Runs the game from typed text commands and reports what the screen shows. Start resets the host,
 * the ad and gesture singletons and the reassignable statics of three game types, registers
 * assets, installs a builder that maps scene names to their Build methods, and loads "Dungeon".
 * Run splits a line into a command and an argument, feeds taps, swipes, clicks or keyboard text to
 * the simulated input, then calls Wait, which advances Host.Step in fixed frames. Click, Show and
 * Find walk Host.SceneObjects and match objects by name or by a path that Path builds. RealTime
 * and Quit are shared with Program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;

// ゲームを動かす側: Program とテストが使う
public static class Game
{
	// true なら壁時計に合わせてフレームを進める (ゲームの DateTime.Now の計時のため)
	public static bool RealTime;

	// quit が打たれた
	public static bool Quit;

	/// <summary>
	/// Seconds per simulated step. Wait rounds to whole frames, so Wait(0.3f) runs 6 steps and
	/// Wait(0.1f) runs 2.
	/// </summary>
	const float Frame = 0.05f;

	// 画面の中央 (タップ位置)
	static readonly Vector3 Centre = new Vector3(400f, 300f, 0f);

	public static void Start(string dataPath = null)
	{
		// The data path changes only when one is given; otherwise the current persistentDataPath
		// stays.
		if (dataPath != null) Application.persistentDataPath = dataPath;
		Host.Reset();
		GoogleMobileAd.Reset();
		IT_Gesture.Reset();
		Quit = false;

		// 一つのプロセスで続けて遊んでも残る静的な状態を戻す
		ResetStatics(typeof(GlobalParam));
		ResetStatics(typeof(EnemyDataBuilder));
		ResetStatics(typeof(GameContorooler));

		Assets.Register();
		// Unknown names throw ArgumentException, which Program's loop prints as an error. The
		// names must equal exactly the strings the game passes to LoadScene, including "Opning"
		// and "UnitBuildSean".
		Host.SceneBuilder = name => {
			switch (name)
			{
				case "Dungeon": DungeonScene.Build(); break;
				case "Opning": OpningScene.Build(); break;
				case "UnitBuildSean": UnitBuildScene.Build(); break;
				default: throw new ArgumentException("no scene named " + name);
			}
		};
		// 新しいプレイヤーは GameContorooler.Awake が物語へ送る
		Host.LoadScene("Dungeon");
	}

	// 静的フィールドの宣言どおりの値 (最初の Start で覚える。型の初期化子は二度は走らないため)
	static readonly Dictionary<FieldInfo, object> declared = new Dictionary<FieldInfo, object>();

	static void ResetStatics(Type type)
	{
		// This forces the type initializer to run before the first snapshot, so the snapshot
		// records the initialized values rather than defaults; on later calls it does nothing.
		RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			// Constants and readonly fields are left alone; only fields the game can reassign are
			// recorded and restored.
			if (f.IsLiteral || f.IsInitOnly) continue;
			object value;
			// The first call for a type records the values the fields hold at that moment. Later
			// calls write back a fresh copy, so the live field never shares an array or list with
			// the snapshot.
			if (declared.TryGetValue(f, out value)) f.SetValue(null, Copy(value));
			else declared[f] = Copy(f.GetValue(null));
		}
	}

	// 配列やリストは写しを渡す (覚えた値を書き換えられないように)
	static object Copy(object value)
	{
		// Clone is shallow: a new array, but elements that are objects are still shared.
		if (value is Array) return ((Array)value).Clone();
		// This relies on the list type having a constructor that takes the list, as List<T> does.
		if (value is System.Collections.IList) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// 0.05 秒のフレームを seconds 秒分進める
	public static void Wait(float seconds)
	{
		// A zero, tiny or negative duration gives 0 frames and steps nothing.
		int frames = (int)Math.Round(seconds / Frame);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < frames; i++)
		{
			if (RealTime)
			{
				// Each frame has a deadline measured from the start of the loop. For frame 0 the
				// target is 50 ms; if 20 ms have passed, it sleeps 30. When the loop is behind, it
				// does not sleep, so it catches up without drift.
				int due = (int)((i + 1) * Frame * 1000) - (int)clock.ElapsedMilliseconds;
				if (due > 0) Thread.Sleep(due);
			}
			Host.Step(Frame);
		}
	}

	// 打たれた一行を実行し、表示する文を返す
	public static string Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		// Commands are case-sensitive; "swipe   left" gives command "swipe" and argument "left"
		// after the trim.
		string command = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (command)
		{
			case "tap":
				Input.Tap(Centre);
				// The tap goes to both the Input state and the gesture system at the screen
				// centre, then 6 frames let it take effect.
				IT_Gesture.Touch(new Vector2(Centre.x, Centre.y));
				Wait(0.3f);
				return "";
			case "swipe":
				Vector2 start, end;
				switch (arg)
				{
					case "left": start = new Vector2(400f, 300f); end = new Vector2(200f, 300f); break;
					case "right": start = new Vector2(200f, 300f); end = new Vector2(400f, 300f); break;
					// Screen y grows upward, so going from y 400 to y 200 is a downward swipe.
					case "down": start = new Vector2(300f, 400f); end = new Vector2(300f, 200f); break;
					default: return "swipe left|right|down";
				}
				IT_Gesture.Swipe(new SwipeInfo(start, end));
				Wait(0.1f);
				return "";
			case "click":
				return Click(arg);
			case "type":
				// Text can be typed only while the game has a keyboard open. Setting done and
				// stepping 2 frames lets the game read the text.
				TouchScreenKeyboard keyboard = TouchScreenKeyboard.Current;
				if (keyboard == null) return "no keyboard is open";
				keyboard.text = arg;
				keyboard.done = true;
				Wait(0.1f);
				return "";
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse whatever the machine locale is.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait SECONDS";
				Wait(seconds);
				return "";
			case "show":
				return Show();
			case "pause":
				Host.Pause(true);
				return "";
			case "resume":
				Host.Pause(false);
				return "";
			case "quit":
				// Prefs are saved at once; Program's loop stops on Quit.
				PlayerPrefs.Save();
				Quit = true;
				return "bye";
			case "":
				return "";
			default:
				return "commands: tap, swipe left|right|down, click NAME, type TEXT, wait SECONDS, show, pause, resume, quit";
		}
	}

	// 名前 (または "親/子" のような経路の末尾) で有効なボタンを押す
	static string Click(string name)
	{
		List<UIButton> found = new List<UIButton>();
		bool disabled = false;
		foreach (GameObject go in Host.SceneObjects())
		{
			if (!go.activeInHierarchy || !Matches(go, name)) continue;
			UIButton button = go.GetComponent<UIButton>();
			if (button == null) continue;
			// A match whose button is disabled is not clicked but changes the message from "no
			// such button" to "disabled".
			if (button.enabled) found.Add(button);
			else disabled = true;
		}
		if (found.Count == 0) return disabled ? "button " + name + " is disabled" : "no such button";
		// An ambiguous bare name is refused and the full paths are listed. With a path, the first
		// match is clicked even when several match.
		if (found.Count > 1 && name.IndexOf('/') < 0)
		{
			StringBuilder sb = new StringBuilder("several buttons named " + name + ":");
			foreach (UIButton b in found) sb.Append("\n  " + Path(b.gameObject));
			return sb.ToString();
		}
		found[0].OnClick();
		Wait(0.1f);
		return "";
	}

	static bool Matches(GameObject go, string name)
	{
		// A bare name must equal the whole object name. A path matches the full path or a suffix
		// at a slash, so "Menu/OK" matches "UI Root/Menu/OK" but not "UI Root/SubMenu/OK".
		if (name.IndexOf('/') < 0) return go.name == name;
		string path = Path(go);
		return path == name || path.EndsWith("/" + name);
	}

	// 親からの経路 "UI Root/Menu/Button"
	public static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	// 表示中のラベルの文: "経路: 文" を一行ずつ
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Host.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (UILabel label in go.GetComponents<UILabel>())
			{
				if (!label.enabled || string.IsNullOrEmpty(label.text)) continue;
				if (sb.Length > 0) sb.Append('\n');
				// Newlines are escaped so each label stays on one output line.
				sb.Append(Path(go) + ": " + label.text.Replace("\n", "\\n"));
			}
		}
		return sb.ToString();
	}

	// 表示中のシーンオブジェクトを名前か経路の末尾で探す (テスト用)
	public static GameObject Find(string name)
	{
		// Returns the first active match in SceneObjects order, or null when there is none.
		foreach (GameObject go in Host.SceneObjects())
			if (go.activeInHierarchy && Matches(go, name)) return go;
		return null;
	}
}
