using UnityEngine;
using System;

public class ScreenShot : MonoBehaviour {
	string format;

	// Use this for initialization
	void Start () {
		format = "yyyy-MM-dd-HH-mm-ss";
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			// Each press of the Space key saves a PNG under dataPath, named by local time to the
			// second.
			Application.CaptureScreenshot(Application.dataPath + "/" + System.DateTime.Now.ToString(format) + ".png");
		}
	}
}
