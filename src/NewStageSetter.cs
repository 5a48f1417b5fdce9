/*
 * Fills and opens a panel with the current stage's name, icon, logo and unlocked item icons. It
 * opens on the very first start, which is recorded by the FirstNewStage save flag. After that it
 * opens when StageManager.showNewStage is set, or on any stage change while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewStageSetter : MonoBehaviour {
	[Header("UI References")]
	public GameObject newStagePanel;
	public Text stageName;
	public Image icon;
	public Image logo;
	public List<Image> items = new List<Image>();

	void Start () {
		if (!SerializationManager.ReadFileBool ("FirstNewStage")) {
			SerializationManager.SaveFile ("FirstNewStage", true);
			SetSkin ();
		}

		ShowNewStage ();
	}

	void OnEnable(){
		StageManager.AutoSetCurrentStage ();

		StageManager.OnChangeStage += SetSkin;
	}

	void OnDisable(){
		StageManager.OnChangeStage -= SetSkin;
	}

	void SetSkin(){
		StageInfo stageActual = StageManager.GetCurrentStage ();

		stageName.text = stageActual.stageName;

		icon.sprite = stageActual.icon;
		logo.sprite = stageActual.logo;

		// Images are matched to unlockedItems by index, so the stage needs at least as many
		// unlocked items as there are images.
		for(int i = 0; i < items.Count; i++){
			items [i].sprite = stageActual.unlockedItems [i].icon;
		}

		newStagePanel.SetActive (true);
	}

	void ShowNewStage(){
		if (!StageManager.showNewStage)
			return;

		// Clearing the flag first means a later start does not show the panel again.
		StageManager.showNewStage = false;

		SetSkin ();
	}
}
