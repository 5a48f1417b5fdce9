/*
 * Keeps this object's Text showing GuiManager.rank, refreshing on enable and on each rank change
 * while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankSetter : MonoBehaviour {

	private Text myText;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void OnEnable(){
		SetValue ();

		GuiManager.OnChangeRank += SetValue;
	}

	void OnDisable(){
		GuiManager.OnChangeRank -= SetValue;
	}

	void SetValue(){
		myText.text = GuiManager.rank.ToString ();
	}
}
