// Stand-in for the Unity engine: Component, Behaviour and Transform
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;

		// 切り替えると OnEnable / OnDisable が走る(アクティブなとき)
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				Host.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return on && owner.activeInHierarchy; } }
	}

	// 単純な模型: 世界の位置 = 親の位置 + localPosition(親の回転と拡大は無視)
	public class Transform : Component
	{
		internal Transform up;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 local;
		Quaternion rot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		internal Transform() { }

		// 付け替えても localPosition はそのまま
		public Transform parent
		{
			get { return up; }
			// Unity's parent setter keeps the world position and recomputes localPosition. This
			// stub keeps localPosition instead, so the world position shifts with the new parent.
			set { Host.SetParent(this, value); }
		}

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 position
		{
			get { return (object)up == null ? local : up.position + local; }
			set { local = (object)up == null ? value : value - up.position; }
		}

		public Quaternion rotation { get { return rot; } set { rot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 forward { get { return rot * Vector3.forward; } }

		// 向きだけ相手に向ける(ロールなし)
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude < 1e-12f) return;
			float yaw = (float)System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -(float)System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rot = Quaternion.Euler(pitch, yaw, 0f);
		}

	}
}
