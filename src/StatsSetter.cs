/*
 * On each enable, SetStat passes the items from ItemSetter.GetSelectedItemA and GetSelectedItemB
 * to GetStat in that order, then calls Apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsSetter : MonoBehaviour {

	private int accel;
	private int brakes;
	private int speed;
	private int resist;
	private int control;
	private int luck;

	void Awake(){
		
	}

	void OnEnable(){
		SetStat ();
	}

	void GetStat(ItemInfo item){
		foreach (CardInfo card in item.cards) {
		} 
	}

	void SetStat(){
		GetStat (ItemSetter.GetSelectedItemA ());
		GetStat (ItemSetter.GetSelectedItemB ());

		Apply ();
	}

	void Apply(){
	}
}
