/*
 * Lets the player step through stages for a quick match and load the one chosen. The index lives
 * only in the save file under currentQuickStage. Its setter wraps the value around
 * GuiManager.stages, saves it and redraws the view. Loading picks a CPU, starts combat, sets
 * QuickRace mode and shows the loading panel. It then loads the stage scene and sends the play and
 * selection analytics events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuickStageSetter : MonoBehaviour {

	[Header("UI References")]
	public GameObject loadingPanel;
	public Text stageName;
	public Image stageLogo;
	public Image stageIcon;
	public Button stageButton;
	public Button leftButton;
	public Button rightButton;
	public int currentQuickStage{
		get{ return SerializationManager.ReadFileInt ("currentQuickStage"); }
		set{
			int temp = value;
			// Wraps at both ends: with 5 stages, -1 becomes 4 and 5 becomes 0.
			if (temp < 0)
				temp = GuiManager.stages.Count - 1;
			else if (temp >= GuiManager.stages.Count)
				temp = 0;

			SerializationManager.SaveFile ("currentQuickStage", temp);
			SetStage ();
		}
	}

	void Start(){
		stageButton.onClick.AddListener (LoadStage);
		leftButton.onClick.AddListener (Left);
		rightButton.onClick.AddListener (Right);
	}

	void OnEnable(){
		SetStage ();

		StageManager.OnChangeStage += SetStage;
	}

	void OnDisable(){
		StageManager.OnChangeStage -= SetStage;
	}

	void SetStage(){
		// The index comes from the save file on every read, so a saved value outside the list is
		// not wrapped here.
		StageInfo stage = GuiManager.stages [currentQuickStage];

		stageName.text = stage.stageName;
		stageLogo.sprite = stage.logo;
		stageIcon.sprite = stage.icon;
	}

	public void Left(){
		currentQuickStage--;
	}

	public void Right(){
		currentQuickStage++;
	}

	public void LoadStage(){
		GameSetup ();

		Debug.Log ("Load stage " + GuiManager.stages [currentQuickStage].sceneName);
		SceneManager.LoadScene (GuiManager.stages [currentQuickStage].sceneName);

		AnalyticsManager.instance.SendEvent ("Play", "Quick Race", string.Empty);
		AnalyticsManager.instance.SendEvent ("Selection", GuiManager.GetSelectedBoxer ().itemName, string.Empty);
	}

	private void GameSetup(){
		// A quick match is set up as a championship one, in its own game mode.
		GuiManager.SelectRandomCPU ();
		RoundManager.InitCombat ();
		GuiManager.currentGameMode = GuiManager.GameModes.QuickRace;
		loadingPanel.SetActive (true);
	}
}
