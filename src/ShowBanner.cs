/*
 * Shows the Adman banner while this object is enabled and hides it when disabled.
 */
using UnityEngine;

public class ShowBanner : MonoBehaviour {

    void OnEnable() {
        Adman.instance.ShowBanner();    
	}

	void OnDisable() {

        Adman.instance.HideBanner();
    }
}
