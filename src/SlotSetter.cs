/*
 * Draws one booster-pack slot from the SlotManager and ClockManager on the same object. It
 * activates the skin matching the slot state and sets the pack icons when a pack is assigned.
 * While the slot is Working it also shows the countdown and open-now price. Any of its buttons
 * opens the slot pop-up for this slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotSetter : MonoBehaviour {
	[Header("UI References")]
	public Text timeText;
	public Text priceText;
	public List<Image> icons;
	public List<Button> buttons;
	public GameObject emptySkin;
	public GameObject openSkin;
	public GameObject lockedSkin;
	public GameObject startSkin;
	public GameObject workingSkin;

	private SlotManager slotManager;
	private ClockManager clock;

	void OnEnable(){
		SetSlot ();
		// The state-change event is static, so every enabled slot redraws when any slot's state
		// changes.
		SlotManager.OnChangeState += SetSlot;
	}

	void OnDisable(){
		SlotManager.OnChangeState -= SetSlot;
	}

	void Awake(){
		slotManager = GetComponent<SlotManager> ();
		clock = GetComponent<ClockManager>();

		foreach (Button button in buttons) {
			button.onClick.AddListener (ButtonAction);
		}
	}

	void SetSlot(){
		BoosterPackInfo packInfo = null;

		// A pack id of none marks an empty slot; the icons and price are left untouched then.
		if (slotManager.boosterPackInfoId != "none") {
			packInfo = GuiManager.GetBoosterPackById (slotManager.boosterPackInfoId);

			foreach (Image icon in icons) {
				icon.sprite = packInfo.icon;
			}

			if (slotManager.slotState == SlotManager.slotStates.Working) {
				// The price turns red only when hard coins are below it.
				priceText.color =  GuiManager.hardCoins < slotManager.CalculatePriceToOpenNow () ? Color.red : Color.white;
				priceText.text = slotManager.CalculatePriceToOpenNow ().ToString ();
			}
		}

		emptySkin.SetActive (slotManager.slotState == SlotManager.slotStates.Empty);
		openSkin.SetActive (slotManager.slotState == SlotManager.slotStates.Claim);
		lockedSkin.SetActive (slotManager.slotState == SlotManager.slotStates.Locked);
		startSkin.SetActive (slotManager.slotState == SlotManager.slotStates.Start);
		// A state that matches none of the five leaves every skin hidden.
		workingSkin.SetActive (slotManager.slotState == SlotManager.slotStates.Working	);
	}

	void Update(){
		if (slotManager.slotState != SlotManager.slotStates.Working)
			return;

		// Unlike the pop-up, this passes false to GetCurrentTime.
		timeText.text = clock.GetCurrentTime (false);

		priceText.color =  GuiManager.hardCoins < slotManager.CalculatePriceToOpenNow () ? Color.red : Color.white;
		priceText.text = slotManager.CalculatePriceToOpenNow ().ToString ();
	}

	void ButtonAction(){
		SlotPopUpSetter.NotifyOpenPopUp (slotManager);
	}
}
