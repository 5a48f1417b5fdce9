/*
 * Once, in Awake, fills the sibling Text with the store's localized price for productId; when no
 * metadata comes back the label keeps its existing text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using EasyMobile;

public class PriceSetter : MonoBehaviour {

	Text label;
	public string productId = "no_ads";

	// Use this for initialization
	void Awake()
	{
		label = GetComponent<Text>();
		SetText();
	}

	void SetText()
	{
		ProductMetadata pm = InAppPurchasing.GetProductLocalizedData(InAppPurchaseManager.instance.GetProductById(productId).Name);

		if(pm != null)
		{
			label.text = "FOR ONLY " + pm.localizedPriceString + "\nAND GET";
		}                                    
	}

}
