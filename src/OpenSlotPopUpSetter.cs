/*
 * While enabled, opens a pop-up each time a booster pack is opened. It shows the pack name, the
 * coin and hard-coin gains and the total card count. Every CardSetter is hidden first, then the
 * pack's card entries fill the setters in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenSlotPopUpSetter : MonoBehaviour {
	[Header("UI References")]
	public GameObject popUp;
	public Text title;
	public Text coinsText;
	public Text hardCoinsText;
	public Text cardsText;
	public List<CardSetter> cardSetters;

	void OnEnable(){
		BoosterPackInfo.OnOpenBoosterPack += SetSkin;
	}

	void OnDisable(){
		BoosterPackInfo.OnOpenBoosterPack -= SetSkin;
	}

	void SetSkin(BoosterPackInfo.ContentInfo content){
		popUp.SetActive (true);

		title.text = GuiManager.GetBoosterPackById (content.packId).packName;

		coinsText.text = "+" + content.coins;
		hardCoinsText.text = "+" + content.hardCoins;

		// The total is the sum of every entry's amount, so entries of 2 and 3 show x5.
		int amount = 0;
		foreach (BoosterPackInfo.CardSetup cardSetup in content.cards) {
			amount += cardSetup.amount;
		}
		cardsText.text = "x" + amount;

		foreach (CardSetter cardSetter in cardSetters) {
			cardSetter.gameObject.SetActive (false);
		}
		// cardSetters must hold at least as many entries as content.cards.
		for (int i = 0; i < content.cards.Count; i++) {
			cardSetters [i].card = content.cards [i].card;
			cardSetters [i].amountOfCards.text = "x" + content.cards [i].amount;
			cardSetters [i].gameObject.SetActive (true);
		}
	}
}
