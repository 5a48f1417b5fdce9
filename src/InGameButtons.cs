/*
 * Returns to the main menu, resetting Time.timeScale first because it is global and persists
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class InGameButtons : MonoBehaviour {
	
	public void BackMenu()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
	}	
}
