/*
 * Writes prefix, the store's localized price for code, and suffix into this object's Text each
 * time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class ShowLocalizatedPrice : MonoBehaviour {

    private Text price;
    public PurchaseIds.codes code;

    [TextArea]
    public string prefix;

    [TextArea]
    public string suffix;

    private IAPProduct inapp;

    void Awake () {
        price = GetComponent<Text>();
    }

	void OnEnable () {
        // Converts the code to its store id through PurchaseIds, then finds the store product with
        // that id.
        inapp = InAppPurchaseManager.instance.GetProductById(PurchaseIds.GetProductByCode(code).id);

        // Leaves the text unchanged when the product or its localized data is missing.
        if (inapp != null) {
            var prod = InAppPurchasing.GetProductLocalizedData(inapp.Name);
            if (prod != null) {
                price.text = prefix + prod.localizedPriceString + suffix;
            }
        }
	}
}
