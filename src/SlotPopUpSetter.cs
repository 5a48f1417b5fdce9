/*
 * Shows a pop-up for one booster-pack slot, opened through the static OnOpenPopUp event that slots
 * raise with NotifyOpenPopUp. SetSkin keeps the slot and its ClockManager and lays out the pop-up
 * by slot state. Start and Claim show the action button, Working shows open-now with its price,
 * and only Claim hides the time row. While the kept slot is Working, Update refreshes the
 * countdown and price every frame. The buttons recheck the state before calling the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotPopUpSetter : MonoBehaviour {
	[Header("UI References")]
	public GameObject popUp;
	public Text title;
	public Button actionButton;
	public Button openNowButton;
	public Text openNowPrice;
	public Text coinsText;
	public Text hardCoinsText;
	public Text cardsText;
	public Text timeText;
	public List<GameObject> arrows;
	private SlotManager currentSlot;
	private ClockManager clock;

	public delegate void EventHandlerSlot(SlotManager slot);
	public static event EventHandlerSlot OnOpenPopUp;

	public static void NotifyOpenPopUp(SlotManager slot){
		if (OnOpenPopUp != null)
			OnOpenPopUp (slot);
	}

	void Start(){
		actionButton.onClick.AddListener (ButtonAction);
		openNowButton.onClick.AddListener (ButtonOpenNow);
	}

	void OnEnable(){
		OnOpenPopUp += SetSkin;
	}

	void OnDisable(){
		OnOpenPopUp -= SetSkin;
	}

	public void SetSkin(SlotManager slot){
		popUp.SetActive (true);
		currentSlot = slot;
		clock = slot.GetComponent<ClockManager> ();
		actionButton.gameObject.SetActive (slot.slotState == SlotManager.slotStates.Claim || slot.slotState == SlotManager.slotStates.Start);
		actionButton.GetComponentInChildren<Text> (true).text = slot.slotState == SlotManager.slotStates.Claim ? "Open" : "Start";
		openNowButton.transform.parent.gameObject.SetActive (slot.slotState == SlotManager.slotStates.Working);
		timeText.transform.parent.gameObject.SetActive (slot.slotState != SlotManager.slotStates.Claim);

		for (int i = 0; i < arrows.Count; i++) {
			// Shows only the arrow whose index matches the slot id, such as Slot2 for arrows[2].
			arrows [i].SetActive (slot.slotId == ("Slot" + i));
		}

		BoosterPackInfo packInfo = GuiManager.GetBoosterPackById (slot.boosterPackInfoId);
		title.text = packInfo.packName;

		// A Working slot's time is left for Update to fill from the clock.
		if (slot.slotState == SlotManager.slotStates.Start)
			timeText.text = packInfo.hours + "h";
		else if (slot.slotState == SlotManager.slotStates.Claim)
			timeText.text = "0secs";

		// A pack with both bounds at zero shows 0 instead of a range; otherwise it shows a range
		// such as 10 - 50.
		coinsText.text = (packInfo.minCoins == 0 && packInfo.maxCoins == 0) ? "0" : (packInfo.minCoins + " - " + packInfo.maxCoins);
		hardCoinsText.text = (packInfo.minHardCoins == 0 && packInfo.maxHardCoins == 0) ? "0" : (packInfo.minHardCoins + " - " + packInfo.maxHardCoins);
		cardsText.text = "x" + packInfo.GetAmountOfCards ();
		openNowPrice.text = slot.CalculatePriceToOpenNow ().ToString ();
		// The sprite is ButtonBad only when hard coins are below the price, so an exact match
		// counts as affordable.
		openNowButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UIReferences/" + (GuiManager.hardCoins < slot.CalculatePriceToOpenNow () ? "ButtonBad" : "ButtonGood"));
	}

	void ButtonAction(){
		if (currentSlot.slotState != SlotManager.slotStates.Claim && currentSlot.slotState != SlotManager.slotStates.Start)
			return;

		currentSlot.SlotButtton ();
	}

	void ButtonOpenNow(){		
		if (currentSlot.slotState != SlotManager.slotStates.Working)
			return;

		currentSlot.OpenNow ();
	}

	void Update(){
		// Nothing refreshes before any slot has been shown, or once the slot leaves Working.
		if (currentSlot == null || clock == null || currentSlot.slotState != SlotManager.slotStates.Working)
			return;

		timeText.text = clock.GetCurrentTime(true);		

		openNowPrice.text = currentSlot.CalculatePriceToOpenNow ().ToString ();
		openNowButton.GetComponent<Image>().sprite = Resources.Load<Sprite> ("UIReferences/" + (GuiManager.hardCoins < currentSlot.CalculatePriceToOpenNow () ? "ButtonBad" : "ButtonGood"));
	}
}
