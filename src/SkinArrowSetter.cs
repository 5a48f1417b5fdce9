/*
 * While enabled, copies the skin of the linked ItemArrowSetter's current item onto this object's
 * SkinSetter and reapplies it whenever that item changes.
 */
using UnityEngine;

public class SkinArrowSetter : MonoBehaviour {

	public ItemArrowSetter boxer;
	private SkinSetter skinSetter;

	void Awake(){
		skinSetter = GetComponent<SkinSetter> ();
	}

	void OnEnable(){
		boxer.OnChangeItem += SetSkin;
	}

	void OnDisable(){
		boxer.OnChangeItem -= SetSkin;
	}

	void SetSkin(){
		skinSetter.skin = boxer.items [boxer.currentItem].skin;
		skinSetter.SetSkin ();
	}
}
