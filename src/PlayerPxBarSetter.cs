/*
 * Shows player px progress as the fill of this object's Image, updated on enable and on each px
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPxBarSetter : MonoBehaviour {

	private Image myImg;

	void Awake(){
		myImg = GetComponent<Image> ();
	}

	void OnEnable(){
		SetValue ();

		GuiManager.OnChangePlayerPx += SetValue;
	}

	void OnDisable(){
		GuiManager.OnChangePlayerPx -= SetValue;
	}

	void SetValue(){
		// The float cast avoids integer division: 30 of 120 fills 0.25, not 0.
		myImg.fillAmount = (float)GuiManager.playerPx / GuiManager.CalculateRequirePx ();
	}
}
