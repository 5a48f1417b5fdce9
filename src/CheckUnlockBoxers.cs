/*
 * On each enable, reports the UnlockAllBoxers achievement when no item in GuiManager.items is
 * locked, which includes an empty list.
 */
using UnityEngine;

public class CheckUnlockBoxers : MonoBehaviour {

	void OnEnable () {
		
		Check();
	}
	
	void Check(){

		bool check = true;
		foreach(ItemInfo item in GuiManager.items) {
			
			if(!item.unlocked){
				check = false;
				break;
			}
		}

		if(check)
			GameServicesManager.instance.ReportAchievement("UnlockAllBoxers");

	}

}
