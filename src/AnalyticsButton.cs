/*
 * Each click of the Button on this GameObject becomes an AnalyticsManager event with this category
 * and action, and no label or value.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnalyticsButton : MonoBehaviour {

	public string category;
	public string action;
	
	private Button button;

	void Awake () {
		button = GetComponent<Button>();
		button.onClick.AddListener(() => SendEvent());
	}

	void SendEvent() {
		AnalyticsManager.instance.SendEvent(category, action, string.Empty, -1);
	}
}
