// Stand-in for the Unity engine: MonoBehaviour (Invoke, coroutines) and the message lookup
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;		// Awake 済み
		internal bool started;		// Start 済み
		internal bool onEnabled;	// OnEnable 済みで OnDisable はまだ

		// time 秒後(スケールされた時間)に呼ぶ。非アクティブでも続き、壊れると消える
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Call { target = this, method = methodName, due = Time.now + System.Math.Max(0f, time) });
		}

		public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

		// 名前で始めたものだけ StopCoroutine(名前) で止まる
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				System.Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			if (!owner.activeInHierarchy) return Refused();
			return Begin((IEnumerator)Messages.Call(this, m, null), methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!owner.activeInHierarchy) return Refused();
			return Begin(routine, null);
		}

		Coroutine Refused()
		{
			System.Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
			return null;
		}

		// すぐに最初の yield まで進める
		internal Coroutine Begin(IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = this, name = methodName, body = routine };
			Host.routines.Add(co);
			Host.Advance(co);
			return co;
		}

		// コルーチンの中から呼ぶと、その yield で終わる
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Host.routines.ToArray())
				if (ReferenceEquals(co.owner, this) && co.name == methodName) Host.Finish(co);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		internal Wait wait;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal int yieldFrame;
		internal bool done;

		internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine }

		internal Coroutine() { }
	}

	// メッセージ(Awake, Update...)と Invoke 先を名前で探す。型ごとに覚える
	internal static class Messages
	{
		static readonly Dictionary<(System.Type, string), MethodInfo> cache = new Dictionary<(System.Type, string), MethodInfo>();

		internal static MethodInfo Find(System.Type type, string name)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name), out found)) return found;
			for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					bool fits = name == "OnApplicationPause" ? ps.Length == 1 && ps[0].ParameterType == typeof(bool) : ps.Length == 0;
					if (fits) { found = m; break; }
				}
				if (found != null) break;
			}
			cache[(type, name)] = found;
			return found;
		}

		// 例外は包まずにそのまま投げる
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Start が IEnumerator を返すときはコルーチンとして回す
		internal static void Send(MonoBehaviour mb, string name, object[] args = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return;
			object result = Call(mb, m, args);
			// Any message that returns IEnumerator runs as a coroutine here, Awake and Update
			// included; Unity does this for Start but not for Awake or Update.
			if (result is IEnumerator e && mb.owner.activeInHierarchy) mb.Begin(e, null);
		}
	}
}
