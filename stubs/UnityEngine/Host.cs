// Stand-in for the Unity engine: Host, the engine's loop that the example drives (scene loads, frames, prefabs)
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// 例が設定する: 名前のシーンを組み立てる
		public static System.Action<string> SceneBuilder;
		// シーン(やプレハブ)を組み立て中: メッセージは走らない
		public static bool Building { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();			// 生きている全オブジェクト(作った順)
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();	// 生きている全スクリプト(作った順)
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> destroyNow = new List<Object>();
		static readonly List<Due> destroyLater = new List<Due>();
		static readonly List<System.Action> later = new List<System.Action>();
		static string pendingLoad;
		static bool loading;		// LoadScene の中
		static bool inFrame;		// Step の中(読み込みはフレームの終わりに回す)
		static bool deferDestroy;	// Destroy はフレームの終わりに回す
		static bool paused;			// アプリが止まっている: フレームは走らない
		internal static int quiet;	// Instantiate で写している間
		internal static int frame;
		const double Eps = 1e-5;

		internal sealed class Call
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public bool gone;
		}

		sealed class Due
		{
			public Object obj;
			public double due;
		}

		// メッセージを送ってよいオブジェクトか
		internal static bool Live(GameObject go) { return !Building && quiet == 0 && go.InScene; }

		// ---- 例が使う API ----

		// 今すぐ読み込む。Awake の中で頼まれた読み込みは Start / Update の前にすぐ行う
		public static void LoadScene(string name)
		{
			if (loading)
			{
				pendingLoad = name;
				return;
			}
			loading = true;
			try
			{
				while (name != null)
				{
					pendingLoad = null;
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && (object)go.transform.up == null && !go.prefabRoot && !go.kept) DestroyNow(go);
					Application.loadedLevelName = name;
					int mark = Object.LastId;
					Building = true;
					try
					{
						if (SceneBuilder != null) SceneBuilder(name);
					}
					finally
					{
						Building = false;
					}
					// 組み立てた部品に作った順で Awake と OnEnable
					foreach (MonoBehaviour mb in behaviours.ToArray())
						if (mb.id > mark && !mb.destroyed && mb.owner.InScene && mb.owner.activeInHierarchy) Wake(mb);
					name = pendingLoad;
				}
			}
			finally
			{
				loading = false;
				pendingLoad = null;
			}
		}

		// 1 フレーム: Later, Start, Update, Invoke, コルーチン, LateUpdate, フレーム終わりのコルーチン, Destroy, 読み込み
		public static void Step(float deltaTime)
		{
			if (paused) return;
			frame++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.BeginFrame();
			inFrame = true;
			deferDestroy = true;
			// An exception thrown by any message leaves Step and skips the rest of the frame;
			// Unity logs a script's exception and keeps running the other scripts. The frame never
			// sends FixedUpdate or OnGUI, which Unity's loop does.
			try
			{
				System.Action[] actions = later.ToArray();
				later.Clear();
				foreach (System.Action action in actions) action();
				RunStarts();
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (Runs(mb)) Messages.Send(mb, "Update");
				RunInvokes();
				RunRoutines(false);
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (Runs(mb)) Messages.Send(mb, "LateUpdate");
				RunRoutines(true);
				deferDestroy = false;
				RunDestroys();
			}
			finally
			{
				inFrame = false;
				deferDestroy = false;
				Input.EndFrame();
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
			PlayerPrefs.Flush();
		}

		// 次の Step の始めに行う
		public static void Later(System.Action action) { later.Add(action); }

		// すべてを壊し(メッセージなし)、時間・入力・資源・キーボードを戻し、PlayerPrefs を読み直す
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Forget(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			destroyNow.Clear();
			destroyLater.Clear();
			later.Clear();
			pendingLoad = null;
			Building = false;
			loading = false;
			inFrame = false;
			deferDestroy = false;
			paused = false;
			quiet = 0;
			frame = 0;
			Time.Reset();
			Input.Clear();
			Resources.Clear();
			TouchScreenKeyboard.Current = null;
			Application.loadedLevelName = "";
			PlayerPrefs.Load();
		}

		// シーンの外の根: その下の部品にはメッセージが走らず、FindWithTag にも出ない
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			return go;
		}

		// シーンの生きているオブジェクト(作った順)
		public static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.InScene) list.Add(go);
			return list;
		}

		// アプリの一時停止と再開: アクティブで有効なスクリプトに OnApplicationPause(paused)
		public static void Pause(bool paused)
		{
			Host.paused = paused;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.onEnabled && mb.owner.InScene)
					Messages.Send(mb, "OnApplicationPause", new object[] { paused });
		}

		// ---- フレームの中身 ----

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.started && mb.onEnabled && mb.on && mb.owner.InScene && mb.owner.activeInHierarchy;
		}

		// 最初の Update の前に一度だけ Start
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.destroyed || mb.started || !mb.awoken || !mb.onEnabled || !mb.on) continue;
					if (!mb.owner.InScene || !mb.owner.activeInHierarchy) continue;
					mb.started = true;
					any = true;
					Messages.Send(mb, "Start");
				}
			}
		}

		static void RunInvokes()
		{
			List<Call> due = invokes.Where(c => c.due <= Time.now + Eps).OrderBy(c => c.due).ToList();
			foreach (Call c in due)
			{
				if (c.gone) continue;
				c.gone = true;
				invokes.Remove(c);
				if (c.target.destroyed) continue;
				MethodInfo m = Messages.Find(c.target.GetType(), c.method);
				if (m == null)
				{
					System.Console.Error.WriteLine("Trying to Invoke method: " + c.target.GetType().Name + "." + c.method + " couldn't be called.");
					continue;
				}
				Messages.Call(c.target, m, null);
			}
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			foreach (Call c in invokes.ToArray())
			{
				if (!ReferenceEquals(c.target, target) || (method != null && c.method != method)) continue;
				c.gone = true;
				invokes.Remove(c);
			}
		}

		// endOfFrame: LateUpdate の後に WaitForEndOfFrame を待つものだけ
		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed)
				{
					Finish(co);
					continue;
				}
				if (endOfFrame)
				{
					if (co.wait != Coroutine.Wait.EndOfFrame) continue;
				}
				else
				{
					if (co.wait == Coroutine.Wait.EndOfFrame || co.yieldFrame >= frame) continue;
					if (co.wait == Coroutine.Wait.Seconds && Time.now + Eps < co.resumeAt) continue;
					if (co.wait == Coroutine.Wait.Routine && !co.waitFor.done) continue;
				}
				Advance(co);
			}
		}

		// 次の yield まで進め、何を待つかを覚える
		internal static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.body.MoveNext();
			}
			catch
			{
				Finish(co);
				// The exception also leaves Step or the StartCoroutine call; Unity logs a
				// coroutine's exception instead of passing it to the caller.
				throw;
			}
			if (!more || co.done || co.owner.destroyed)
			{
				Finish(co);
				return;
			}
			object y = co.body.Current;
			co.yieldFrame = frame;
			co.wait = Coroutine.Wait.NextFrame;
			co.waitFor = null;
			if (y is WaitForSeconds w)
			{
				co.wait = Coroutine.Wait.Seconds;
				co.resumeAt = Time.now + w.seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				co.wait = Coroutine.Wait.EndOfFrame;
			}
			else if (y is Coroutine other)
			{
				co.wait = Coroutine.Wait.Routine;
				co.waitFor = other;
			}
			else if (y is System.Collections.IEnumerator inner)
			{
				co.wait = Coroutine.Wait.Routine;
				co.waitFor = co.owner.Begin(inner, null);
			}
		}

		internal static void Finish(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
		}

		internal static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in routines.ToArray())
				if (ReferenceEquals(co.owner, mb)) Finish(co);
		}

		// ---- 有効化と無効化 ----

		// Awake がまだなら Awake と OnApplicationPause(false)、有効なら OnEnable
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Send(mb, "Awake");
				Messages.Send(mb, "OnApplicationPause", new object[] { false });
			}
			if (mb.on && !mb.onEnabled && !mb.destroyed && mb.owner.activeInHierarchy)
			{
				mb.onEnabled = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		// アクティブになった階層の部品を起こす(深さ優先、自分が先)
		internal static void Activate(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
			foreach (Transform child in go.transform.kids.ToArray())
				Activate(child.owner);
		}

		// 階層のうち、いまアクティブなオブジェクトのスクリプト
		internal static List<MonoBehaviour> ActiveBehaviours(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in Tree(go))
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		// 非アクティブになったものに OnDisable、コルーチンは止まる(Invoke は続く)
		internal static void Deactivate(List<MonoBehaviour> was)
		{
			foreach (MonoBehaviour mb in was)
			{
				if (mb.destroyed || mb.owner.activeInHierarchy) continue;
				StopRoutines(mb);
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					Messages.Send(mb, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || mb.destroyed || !mb.awoken || !Live(mb.owner) || !mb.owner.activeInHierarchy) return;
			if (mb.on && !mb.onEnabled)
			{
				mb.onEnabled = true;
				Messages.Send(mb, "OnEnable");
			}
			else if (!mb.on && mb.onEnabled)
			{
				mb.onEnabled = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			if (ReferenceEquals(t.up, parent)) return;
			GameObject go = t.owner;
			bool live = Live(go);
			bool was = go.activeInHierarchy;
			List<MonoBehaviour> before = live && was ? ActiveBehaviours(go) : null;
			if ((object)t.up != null) t.up.kids.Remove(t);
			t.up = parent;
			if ((object)parent != null) parent.kids.Add(t);
			if (!live || !Live(go)) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(before);
		}

		// 深さ優先、自分が先
		static List<GameObject> Tree(GameObject go)
		{
			var list = new List<GameObject>();
			Gather(go, list);
			return list;
		}

		static void Gather(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.kids) Gather(child.owner, list);
		}

		// ---- 破壊 ----

		internal static void RequestDestroy(Object obj, float delay)
		{
			// Outside Step, a zero-delay request destroys at once, while Unity always puts off
			// Destroy until after the current Update loop.
			if ((object)obj == null || obj.destroyed) return;
			if (delay > 0f) destroyLater.Add(new Due { obj = obj, due = Time.now + delay });
			else if (deferDestroy)
			{
				if (!destroyNow.Contains(obj)) destroyNow.Add(obj);
			}
			else DestroyNow(obj);
		}

		static void RunDestroys()
		{
			var list = new List<Object>(destroyNow);
			destroyNow.Clear();
			foreach (Due d in destroyLater.ToArray())
			{
				if (d.due > Time.now + Eps) continue;
				destroyLater.Remove(d);
				list.Add(d.obj);
			}
			foreach (Object obj in list) DestroyNow(obj);
		}

		// OnDisable, OnDestroy の後に壊す。子も一緒に、Invoke とコルーチンも終わる
		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Tree(go);
				if (Live(go))
				{
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.onEnabled && !mb.destroyed)
							{
								mb.onEnabled = false;
								Messages.Send(mb, "OnDisable");
							}
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
				}
				if (go.destroyed) return;
				Transform t = go.transform;
				if ((object)t.up != null) t.up.kids.Remove(t);
				foreach (GameObject g in Tree(go)) Forget(g);
			}
			else if (obj is Component comp)
			{
				// Destroying a Transform does nothing and logs nothing here; Unity logs an error
				// saying the Transform can't be destroyed.
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb && Live(mb.owner))
				{
					if (mb.onEnabled)
					{
						mb.onEnabled = false;
						Messages.Send(mb, "OnDisable");
					}
					if (mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
				}
				if (comp.destroyed) return;
				comp.owner.components.Remove(comp);
				ForgetComponent(comp);
			}
			else obj.destroyed = true;
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) ForgetComponent(c);
		}

		static void ForgetComponent(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				behaviours.Remove(mb);
				CancelInvokes(mb, null);
				StopRoutines(mb);
			}
		}

		// ---- Application.LoadLevel から ----

		internal static void RequestLoad(string name)
		{
			if (inFrame || loading) pendingLoad = name;
			else LoadScene(name);
		}
	}
}
