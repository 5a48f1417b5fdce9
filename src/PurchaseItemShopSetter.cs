/*
 * Shows one in-app purchase item with its amount, icon and localized store price, and starts a
 * purchase of its product code when clicked. The display refreshes on enable and on each coin
 * change while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UnityEngine.Purchasing;

public class PurchaseItemShopSetter : MonoBehaviour {
	[Header("Item Setup")]
	public int amount;
	public Sprite icon;
	public string code;
	[Header("UI References")]
	public Text amountLab;
	public Image iconImg;
	public Text price;

	void OnEnable(){
		SetSkin ();
		GuiManager.OnChangeCoins += SetSkin;
	}

	void OnDisable(){
		GuiManager.OnChangeCoins -= SetSkin;
	}

	void Start () {
		GetComponent<Button>().onClick.AddListener (BuyAction);
	}
	
	void SetSkin(){
		amountLab.text = "+" + amount;
		iconImg.sprite = icon;

		ProductMetadata currentMetaData = InAppPurchasing.GetProductLocalizedData (InAppPurchaseManager.instance.GetProductById (code).Name);
        // When no localized metadata comes back, the price text keeps whatever it showed before.
        if (currentMetaData != null)
			price.text = currentMetaData.localizedPriceString;
	}

	void BuyAction(){
		InAppPurchaseManager.instance.Purchase (code);
	}
}
