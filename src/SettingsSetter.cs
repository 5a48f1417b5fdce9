/*
 * Shows and toggles the music and sound-effect settings. Each button flips its SettingsManager
 * flag. The display refreshes on enable and whenever SettingsManager raises a setting change. A
 * set flag shows ButtonGood and On; a cleared one shows ButtonBad and Off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSetter : MonoBehaviour {
	[Header("UI References")]
	public Image musicButton;
	public Text musicText;
	public Image sFxButton;
	public Text sFxText;

	void Start(){
		musicButton.GetComponent<Button>().onClick.AddListener (ButtonMusic);
		sFxButton.GetComponent<Button>().onClick.AddListener (ButtonSFx);
	}

	void OnEnable(){
		SetSkin ();
		SettingsManager.OnChangeSetting += SetSkin;
	}

	void OnDisable(){
		SettingsManager.OnChangeSetting -= SetSkin;
	}

	void SetSkin(){
		musicButton.sprite = Resources.Load<Sprite> ("UIReferences/" + (SettingsManager.music ? "ButtonGood" : "ButtonBad"));
		musicText.text = SettingsManager.music ? "On" : "Off";

		sFxButton.sprite = Resources.Load<Sprite> ("UIReferences/" + (SettingsManager.soundFx ? "ButtonGood" : "ButtonBad"));
		sFxText.text = SettingsManager.soundFx ? "On" : "Off";
	}

	void ButtonMusic(){
		SettingsManager.music = !SettingsManager.music;
	}

	void ButtonSFx(){
		SettingsManager.soundFx = !SettingsManager.soundFx;
	}
}
