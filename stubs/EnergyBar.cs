// Stand-in for Energy Bar Toolkit, the HP bar kit: a bar's value and the bar that follows an object.
using UnityEngine;

public class EnergyBar : MonoBehaviour {
	public int valueCurrent = 100;
}

namespace EnergyBarToolkit {
	// 追いかける対象を覚えるだけ (画面上の位置合わせはしない)
	public class EnergyBarFollowObject : MonoBehaviour {
		public GameObject followObject;

		public void UpdateFollowObjectWorldSpace (GameObject target)
		{
			followObject = target;
		}
	}
}
