/*
 * Every frame, writes the assigned clock's time into this object's Text as the countdown to new
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTimerSetter : MonoBehaviour {
    private Text myText;
    public ClockManager clock;

	void Awake(){
		myText = GetComponent<Text> ();
	}

	void Update(){
		myText.text = "New items will appear in " + clock.GetCurrentTime(true);
	}
}
