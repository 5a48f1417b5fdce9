/*
 * Wires the Button on this object, if one is present, to open the privacy policy page.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyButton : MonoBehaviour {

	private Button button;

	void Awake() {
		button = GetComponent<Button> ();

		if (button != null) {
			button.onClick.AddListener (PolicyPrivacy);
		}
	}

	public void PolicyPrivacy() {

		Application.OpenURL ("http://studio.example/terms-and-privacy-policy/");
	}

}
