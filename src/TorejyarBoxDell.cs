/*
 * Launches upward, and after two seconds plays its scale tween and adds one saved HaveTorejyar,
 * then destroys itself half a second later.
 */
using UnityEngine;

public class TorejyarBoxDell : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody>().velocity = new Vector3(0,6,0);
		Invoke("DellObj", 2.0f);
	}
	
	void DellObj() {
		GetComponent<TweenScale>().PlayForward();
		PlayerPrefs.SetInt("HaveTorejyar", PlayerPrefs.GetInt("HaveTorejyar") + 1);

		Destroy(gameObject, 0.5f);
	}
}
