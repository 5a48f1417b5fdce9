/*
 * Store button tied to a PurchaseIds code: it resolves the store id in Awake, starts a purchase on
 * click, and fills the price label with the store's localized price when available.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseButton : MonoBehaviour {

    public PurchaseIds.codes code;
    string productId = string.Empty;
	private Button button;
    public Text price;

    void Awake(){
        // Done in Awake so productId is set before Start or any click uses it.
        productId = PurchaseIds.GetProductByCode(code).id;
    }

    void Start () {
		button = GetComponent<Button> ();
        if (button != null) {
            button.onClick.AddListener (PurchaseProduct);
        }

        // The label keeps its existing text when the product is not in the catalogue or has no
        // localized data, e.g. before the store has initialized.
        if (price != null && InAppPurchaseManager.instance.GetProductById(productId) != null) {
            var inappdata = InAppPurchasing.GetProductLocalizedData(InAppPurchaseManager.instance.GetProductById(productId).Name);
            if (inappdata != null) {
                price.text = inappdata.localizedPriceString;
            }
        }

    }

	public void PurchaseProduct () {
        InAppPurchaseManager.instance.Purchase(productId);
	}

}
