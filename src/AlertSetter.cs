/*
 * Drives two alert badges. The bar badge shows while any unlocked-boxer id is pending, and the
 * selection badge follows the boxer currently shown by the ItemArrowSetter. Viewing a pending
 * boxer removes its id, which fires OnAlert and so refreshes the bar badge as well.
 */
using UnityEngine;

public class AlertSetter : MonoBehaviour {

	[Header("UI References")]
	public GameObject alertUpgradeBar;
	public GameObject alertSelectBoxer;

	public ItemArrowSetter boxer;

	public delegate void DelegateHandler();
	/// <summary>
	/// Static hook that other code can invoke to re-run the selection check on every enabled
	/// instance.
	/// </summary>
	public static DelegateHandler SetSelectionAlert;

	void OnEnable(){

		SetAlertsInBar();

		AlertManager.OnAlert += SetAlertsInBar;
		boxer.OnChangeItem += SetAlertInSelection;

		SetSelectionAlert += SetAlertInSelection;
	}

	void OnDisable(){
		
		AlertManager.OnAlert -= SetAlertsInBar;
		boxer.OnChangeItem -= SetAlertInSelection;

		SetSelectionAlert -= SetAlertInSelection;
	}

	// Use this for initialization
	void Start () {
		
		SetAlertsInBar();
	}

	void SetAlertsInBar(){

		alertUpgradeBar.SetActive(AlertManager.lastUnlockedBoxer.Count > 0);
	}

	void SetAlertInSelection(){
		
		bool hasId = AlertManager.CheckBoxer(boxer.items[boxer.currentItem].id);
		alertSelectBoxer.SetActive(hasId);
		// The id is removed right after its badge is shown, so the badge shows on this check and
		// is gone on the next one.
		if(hasId)
			AlertManager.RemoveBoxer(boxer.items[boxer.currentItem].id);

	}

	bool CheckSlots(){

		bool resp = false;
		if(SlotManager.slotList != null && SlotManager.slotList.Count > 0){
			foreach (SlotManager s in SlotManager.slotList) {
				if(s.slotState == SlotManager.slotStates.Start || 
					s.slotState == SlotManager.slotStates.Claim){
					resp = true;
					break;
				}
			}
		}
		return resp;
	}


}
