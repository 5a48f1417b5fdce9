/*
 * Shows the player's px against CalculateRequirePx as text, such as 30/120, refreshed on enable
 * and on each px change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPxSetter : MonoBehaviour {

	private Text myText;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void OnEnable(){
		SetValue ();

		GuiManager.OnChangePlayerPx += SetValue;
	}

	void OnDisable(){
		GuiManager.OnChangePlayerPx -= SetValue;
	}

	void SetValue(){
		myText.text = GuiManager.playerPx + "/" + GuiManager.CalculateRequirePx();
	}
}
