/*
 * Every frame, activates the title whose third of the scrollbar range contains the current value.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BottonBarIcons : MonoBehaviour {

	public Scrollbar scrollbar;
	public List<GameObject> titles;

	void Awake(){

		for (int i = 0; i < titles.Count; i++) {
			titles[i].SetActive(i == 1);
		}
	}

	void SetCurrentTitle(){

		for (int i = 0; i < titles.Count; i++) {
			// Example: a value of 0.5 falls in [1/3, 2/3], so titles[1] shows. At an exact
			// boundary such as 1/3, two titles are active at once.
			if(scrollbar.value >= i / 3f && scrollbar.value <= (i + 1f) / 3f)
				titles[i].SetActive(true);
			else
				titles[i].SetActive(false);
		}
	}

	void Update () {
		
		SetCurrentTitle();
	}


}
