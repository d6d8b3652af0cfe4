// Stand-in for the Unity engine: GameObject (hierarchy, activity, components, tags, messages)
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true;		// activeSelf
		internal bool prefabRoot;		// Host.Prefab が作った根
		internal bool kept;				// DontDestroyOnLoad
		readonly Transform tr;
		string tagName = "Untagged";


		public GameObject(string name)
		{
			objName = name;
			tr = new Transform();
			Attach(tr);
			Host.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; (object)t != null; t = t.up)
					if (!t.owner.self) return false;
				return true;
			}
		}

		internal GameObject Root
		{
			get
			{
				Transform t = tr;
				while ((object)t.up != null) t = t.up;
				return t.owner;
			}
		}

		// シーンにある(プレハブの部品でも壊れてもいない)
		internal bool InScene { get { return !destroyed && !Root.prefabRoot; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			if (!Host.Live(this))
			{
				self = value;
				return;
			}
			if (value)
			{
				self = true;
				Host.Activate(this);
			}
			else
			{
				List<MonoBehaviour> was = Host.ActiveBehaviours(this);
				self = false;
				Host.Deactivate(was);
			}
		}

		// メッセージを出さずに部品を付ける
		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
		}

		internal Component Attach(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Attach(typeof(T));
			if (c is MonoBehaviour mb && Host.Live(this) && activeInHierarchy) Host.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		// 非アクティブな子も探す(深さ優先、自分が先)
		public T GetComponentInChildren<T>()
		{
			// Inactive children are searched too, unlike Unity's GetComponentInChildren without
			// arguments, which skips inactive objects.
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in tr.kids)
			{
				found = child.owner.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// 非アクティブなオブジェクトは飛ばす
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			if (activeInHierarchy) Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			foreach (Component c in go.components)
				if (c is T t) list.Add(t);
			foreach (Transform child in go.tr.kids)
				if (child.owner.self) Collect(child.owner, list);
		}

		// シーンのアクティブなオブジェクトだけ(プレハブは除く)
		public static GameObject FindWithTag(string tag)
		{
			// A tag that matches no object gives null here, even when that tag is undefined; Unity
			// throws for an undefined tag.
			foreach (GameObject go in Host.objects)
				if (go.tagName == tag && go.InScene && go.activeInHierarchy) return go;
			return null;
		}

		// その名前のメソッドを持つ部品すべてに送る(アクセス修飾は問わない)
		public void SendMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			// A method name that no component has does nothing here, while Unity's SendMessage
			// logs an error by default.
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Messages.Find(c.GetType(), methodName);
				if (m != null) Messages.Call(c, m, null);
			}
		}
	}
}
