/*
 * Keeps this object's Text showing PlayerManager.playerName, refreshing on enable and on each name
 * change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameSetter : MonoBehaviour {

	private Text myText;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void OnEnable(){
		SetValue ();

		PlayerManager.OnChangeName += SetValue;
	}

	void OnDisable(){
		PlayerManager.OnChangeName -= SetValue;
	}

	void SetValue(){
		myText.text = PlayerManager.playerName;
	}
}
