/*
 * Saves one PNG screenshot, in edit or play mode, each time capture is ticked in the inspector; an
 * empty captureName uses a year-month-day_hour-minute-second timestamp as the name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CaptureScreenshot : MonoBehaviour {

	public string captureName;
	public bool capture = false;

	void Capture(){

		string completeName = captureName == string.Empty ? System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png" : captureName +".png";

		ScreenCapture.CaptureScreenshot (completeName);

		Debug.Log ("Captura "+completeName+" guardada.");
	}
	
	// Update is called once per frame
	void Update () {
		if(capture){
			// Cleared before capturing so each tick produces exactly one file.
			capture = false;
			Capture();
		}
	}
}
