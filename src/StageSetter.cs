/*
 * Shows the current stage from StageManager and redraws it on each stage change while enabled. The
 * public LoadStage picks a random CPU, starts combat, sets Championship mode and shows the loading
 * panel. It then loads the current stage's scene and sends the play and selection analytics
 * events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSetter : MonoBehaviour {
	[Header("UI References")]
	public GameObject loadingPanel;
	public Text stageName;
	public Image stageLogo;
	public Image stageIcon;	

	void Start () {
	}

	void OnEnable(){
		SetStage ();

		StageManager.OnChangeStage += SetStage;
	}

	void OnDisable(){
		StageManager.OnChangeStage -= SetStage;
	}

	void SetStage(){
		StageInfo stage = StageManager.GetCurrentStage ();

		stageName.text = stage.stageName;
		stageLogo.sprite = stage.logo;
		stageIcon.sprite = stage.icon;
	}

	public void LoadStage(){
		GameSetup ();

		Debug.Log ("Load stage " + StageManager.GetCurrentStage ().sceneName);
		// The stage is read from StageManager again here, so a stage change after the last redraw
		// is the one loaded.
		SceneManager.LoadScene (StageManager.GetCurrentStage ().sceneName);

		AnalyticsManager.instance.SendEvent ("Play", "Championship", string.Empty);
		AnalyticsManager.instance.SendEvent ("Selection", GuiManager.GetSelectedBoxer().itemName, string.Empty);
	}

	private void GameSetup(){
		GuiManager.SelectRandomCPU ();
		RoundManager.InitCombat ();
		GuiManager.currentGameMode = GuiManager.GameModes.Championship;
		loadingPanel.SetActive (true);
	}
}
