/*
 * Asks Adman to show an interstitial ad every time this object is enabled.
 */
using UnityEngine;

public class OnEnableShowAd : MonoBehaviour {

	void OnEnable () {
        Adman.instance.ShowInterstitial();
	}

}
