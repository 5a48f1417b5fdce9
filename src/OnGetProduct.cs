/*
 * Grants the coin rewards listed in PurchaseIds when a known purchase succeeds, and stores the
 * ads-removed state in the "topsecret" saved flag.
 */
using UnityEngine;

public class OnGetProduct : MonoBehaviour {
	
	public bool anyPurchaseRemoveAds = false;

	void OnEnable() {
		InAppPurchaseManager.OnFinishedPurchase += GetProduct;
	}

	void OnDisable() {
		InAppPurchaseManager.OnFinishedPurchase -= GetProduct;
	}

    void Start () {
        // Restores purchases only while ads are not yet marked removed.
        if(!SerializationManager.ReadFileBool("topsecret"))
            InAppPurchaseManager.instance.RestorePurchases();
	}

	void GetProduct (bool success, string id) {
		
		if(!success || !PurchaseIds.CheckIfIdExists(id))
			return;

		var p = PurchaseIds.GetProductById(id);

		GuiManager.coins += p.coins;
		GuiManager.hardCoins += p.hardCoins;

		// With anyPurchaseRemoveAds set, every rewarded purchase also removes ads.
		if (anyPurchaseRemoveAds || p.code == PurchaseIds.codes.no_ads)
			SerializationManager.SaveFile("topsecret",true);
	}
}
