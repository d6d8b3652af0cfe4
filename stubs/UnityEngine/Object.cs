// Stand-in for the Unity engine: Object (names, ids, copies, destruction, the destroyed == null rule)
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal string objName = "";
		internal bool destroyed;

		internal static int LastId { get { return lastId; } }

		// 部品の名前はそのオブジェクトの名前
		public string name
		{
			get { return this is Component c && (object)c.owner != null ? c.owner.objName : objName; }
			set
			{
				if (this is Component c && (object)c.owner != null) c.owner.objName = value;
				else objName = value;
			}
		}

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// 壊されたオブジェクトは null と等しい
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Copy(original, position, rotation);
		}

		// フレームの中ならフレームの終わりに、外ならすぐに壊す
		public static void Destroy(Object obj) { Host.RequestDestroy(obj, 0f); }
		// t 秒後(スケールされた時間)に壊す
		public static void Destroy(Object obj, float t) { Host.RequestDestroy(obj, t); }

		// シーンを読み替えても残す(根のオブジェクトに付く)
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component c) go = c.owner;
			if ((object)go == null) return;
			go.Root.kept = true;
		}

		static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new System.ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Cloner.CopyTree(go, position, rotation, null);
			if (original is Component comp)
			{
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				Cloner.CopyTree(comp.owner, position, rotation, map);
				return (Object)map[comp];
			}
			// 素材は浅く写す
			Object copy = (Object)original.MemberwiseClone();
			copy.id = ++lastId;
			copy.objName = original.objName + "(Clone)";
			return copy;
		}
	}

	// Instantiate の中身: 階層を写し、中の参照を写し先に付け替える
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;

		internal static GameObject CopyTree(GameObject src, Vector3? position, Quaternion? rotation, Dictionary<object, object> map)
		{
			if (map == null) map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			Host.quiet++;
			try
			{
				root = CopyObject(src, null, map, pairs);
				root.objName = src.objName + "(Clone)";
				root.transform.localPosition = position ?? src.transform.position;
				root.transform.rotation = rotation ?? src.transform.rotation;
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			}
			finally
			{
				Host.quiet--;
			}
			if (Host.Live(root)) Host.Activate(root);
			return root;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.objName);
			dst.tag = src.tag;
			dst.self = src.self;
			if ((object)parent != null) dst.transform.parent = parent;
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition;
			dt.rotation = st.rotation;
			dt.localScale = st.localScale;
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component n = dst.Attach(c.GetType());
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.kids.ToArray())
				CopyObject(child.owner, dt, map, pairs);
			return dst;
		}

		// エンジン自身の帳簿(持ち主、壊れた印、Start 済みなど)は写さない
		static bool EngineBase(System.Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).on = sb.on;
			for (System.Type t = src.GetType(); t != null && !EngineBase(t); t = t.BaseType)
				CopyDeclared(t, src, dst, map);
		}

		// 代役の型は全部のフィールド、ゲームの型は公開フィールド
		static void CopyDeclared(System.Type t, object src, object dst, Dictionary<object, object> map)
		{
			bool all = t.Assembly == stubs;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
				if (typeof(System.Delegate).IsAssignableFrom(f.FieldType)) continue;
				// Private fields of game types are never copied, even with [SerializeField], which
				// Unity's Instantiate does copy.
				if (!all && !f.IsPublic) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the copy; Unity's serializer cannot keep null in a
			// [Serializable] class field and puts a new instance there.
			if (v == null) return null;
			object done;
			if (v is Object) return map.TryGetValue(v, out done) ? done : v;
			System.Type t = v.GetType();
			if (v is System.Array a)
			{
				if (a.Rank != 1) return a.Clone();
				System.Array n = System.Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)System.Activator.CreateInstance(t);
				foreach (object item in (IList)v) n.Add(Remap(item, map));
				return n;
			}
			if (!t.IsValueType && t != typeof(string) && OwnSerializable(t))
			{
				if (map.TryGetValue(v, out done)) return done;
				object n = New(t);
				map[v] = n;
				for (System.Type k = t; k != null && k != typeof(object); k = k.BaseType)
					CopyDeclared(k, v, n, map);
				return n;
			}
			// Other references, such as a dictionary or an object of a class without
			// [Serializable], are shared with the source; Unity does not serialize these, so its
			// copy keeps the value a new object starts with.
			return v;
		}

		// [System.Serializable] の付いた、ゲームか代役のクラス
		static bool OwnSerializable(System.Type t)
		{
			if (!t.IsDefined(typeof(System.SerializableAttribute), false)) return false;
			if (typeof(System.Delegate).IsAssignableFrom(t)) return false;
			string ns = t.Namespace ?? "";
			return !ns.StartsWith("System") && !ns.StartsWith("Microsoft") && t.Assembly != typeof(object).Assembly;
		}

		static object New(System.Type t)
		{
			try { return System.Activator.CreateInstance(t, true); }
			catch (System.MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}
	}
}
