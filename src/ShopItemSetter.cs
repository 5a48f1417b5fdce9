/*
 * Fills a shop entry from the CardInfo whose id is held by this object's ShopItemManager. It shows
 * the icon, name, level, owned amount against required amount with a fill bar, and the price for
 * one card. A click refreshes the entry and opens the buy pop-up for this item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemSetter : MonoBehaviour {

	private ShopItemManager shopItem;
	[Header("UI References")]
	public Image icon;
	public Text cardName;
	public Text level;
	public Text amount;
	public Image bar;
	public Text price;
	public Button button;

	void Awake(){
		shopItem = GetComponent<ShopItemManager> ();
		button.onClick.AddListener (ButtonAction);
	}

	void Start () {
		// A second refresh half a second after start, on top of the one on enable.
		Invoke ("SetSkin", .5f);
	}

	void OnEnable(){
		SetSkin ();
		shopItem.OnChangeProperties += SetSkin;
	}

	void OnDisable(){
		shopItem.OnChangeProperties -= SetSkin;
	}
	
	void SetSkin(){
		CardInfo cardTemp = GuiManager.GetCardById (shopItem.cardId);

		// Nothing is drawn while no card matches the id.
		if (cardTemp == null)
			return;

		icon.sprite = cardTemp.icon;
		cardName.text = cardTemp.cardName;
		level.text = cardTemp.level.ToString ();
		amount.text = cardTemp.amount + "/" + cardTemp.GetRequiredAmount ();
		bar.fillAmount = (float)cardTemp.amount / cardTemp.GetRequiredAmount ();
		price.text = shopItem.GetCurrentPriceForOneCard ().ToString ();
	}

	void ButtonAction(){
		SetSkin ();
		BuyPopUpSetter.NotifyOpenPopUp (shopItem);
	}
}
