/*
 * On each enable, fills a view of the assigned stage with its name, icon, logo, unlocked item
 * icons and required rank, shown with a trailing plus such as 5+.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageViewSetter : MonoBehaviour {
	[Header("UI References")]
	public StageInfo stage;
	public Text stageName;
	public Image icon;	
	public Image logo;
	public List<Image> items = new List<Image>();
	public Text rankRequired;

	void OnEnable(){
		SetSkin ();
	}

	void SetSkin(){
		stageName.text = stage.stageName;

		icon.sprite = stage.icon;
		logo.sprite = stage.logo;

		for(int i = 0; i < items.Count; i++){
			// Images past the stage's unlocked items are hidden, so the image list may be longer
			// than the item list.
			if (i < stage.unlockedItems.Count) {
				items [i].sprite = stage.unlockedItems [i].icon;
				items [i].gameObject.SetActive (true);
			} else {
				items [i].gameObject.SetActive (false);
			}
		}

		rankRequired.text = stage.rankRequired.ToString () + "+";
	}
}
