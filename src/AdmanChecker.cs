/*
 * On wake, loads the scene at build index 0 if Adman.instance is still null.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

public class AdmanChecker : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		CheckAdmanInstance();
	}

	void CheckAdmanInstance() {
		if (Adman.instance != null) {
			return;
		}
		SceneManager.LoadScene(0);
	}
}
