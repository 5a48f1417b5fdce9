/*
 * Keeps this object's Text showing GuiManager.playerLevel, refreshing on enable and on each level
 * change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelSetter : MonoBehaviour {

	private Text myText;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void OnEnable(){
		SetValue ();

		GuiManager.OnChangePlayerLevel += SetValue;
	}

	void OnDisable(){
		GuiManager.OnChangePlayerLevel -= SetValue;
	}

	void SetValue(){
		myText.text = GuiManager.playerLevel.ToString ();
	}
}
