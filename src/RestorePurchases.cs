/*
 * Wires the Button on this object, if one is present, to restore earlier store purchases through
 * InAppPurchaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchases : MonoBehaviour {

	private Button button;

	void Awake() {
		button = GetComponent<Button> ();

		if (button != null) {
			button.onClick.AddListener (Restore);
		}
	}

	public void Restore() {

		InAppPurchaseManager.instance.RestorePurchases ();
	}

}
