/*
 * Keeps this object's Text showing PlayerManager.teamName, refreshing on enable and on each team
 * change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTeamSetter : MonoBehaviour {

	private Text myText;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void OnEnable(){
		SetValue ();

		PlayerManager.OnChangeTeam += SetValue;
	}

	void OnDisable(){
		PlayerManager.OnChangeTeam -= SetValue;
	}

	void SetValue(){
		myText.text = PlayerManager.teamName;
	}
}
