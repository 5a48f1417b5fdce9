/*
 * Inspector switch that wipes all PlayerPrefs once, in edit or play mode, then resets itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DeletePPs : MonoBehaviour {

	public bool delete = false;
	
	void Update () {

		if (delete) {
			PlayerPrefs.DeleteAll ();
			delete = false;
			Debug.Log ("All PPs Deleted");
		}
	}
}
