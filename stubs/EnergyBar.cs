// Stand-in for Energy Bar Toolkit, the HP bar kit: a bar's value and the bar that follows an object.
using UnityEngine;

public class EnergyBar : MonoBehaviour {
	public int valueCurrent = 100;
}

namespace EnergyBarToolkit {
	// 画面上の位置合わせはしない
	public class EnergyBarFollowObject : MonoBehaviour {
		public void UpdateFollowObjectWorldSpace (GameObject target)
		{
		}
	}
}
