/*
 * Sends gameplay events to Unity Analytics as custom events through one shared instance that
 * survives scene loads. Awake stores the instance, so the last one to wake replaces any earlier
 * one, and callers reach it through AnalyticsManager.instance. Each send method packs its
 * arguments into a dictionary under a fixed or caller-given event name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;


public class AnalyticsManager: MonoBehaviour {
    public static AnalyticsManager instance;

	private void Awake() {
		instance = this;
	}

	void Start () {
        Init();
		DontDestroyOnLoad(gameObject);
	}
	


    // Backend initialization
	public void Init() {
		Debug.Log("Analytics initialized");
	}
	

	//Activity events------------------------------------------
	public void SendScreen(string screen) { 
		Analytics.CustomEvent("Screen - " + screen);
	}

	/// <summary>
	/// Label and value are optional. An empty label and any value below 0 are left out, so
	/// SendEvent("Menu", "Play") sends only {action: Play}, while a value of 0 is included.
	/// </summary>
	public void SendEvent(string category, string action, string label = "", int value = -1) {
		Dictionary<string, object> data = new Dictionary<string, object>() { {"action", action} };

		if (label != string.Empty) {
			data.Add("label", label);
		}

		if (value > -1) {
			data.Add("value", value);
		}

		Analytics.CustomEvent(category, data);
	}

	
	public void SendTransaction(string orderId, string orderName, string currency, float revenue) {
		string category = "Transaction";

		var data = new Dictionary<string, object>() { 
			{"orderID", orderId},
			{"orderName", orderName},
			{"currency", currency},
			{"revenue", revenue}
		};

		Analytics.CustomEvent(category, data);
	}

	public void SendItem(string itemId, string itemName, string type, float price) {
		string category = "Item";

		var data = new Dictionary<string, object>() { 
			{"itemId", itemId},
			{"itemName", itemName},
			{"type", type},
			{"price", price}
		};

		Analytics.CustomEvent(category, data);
	}

	public void SendSocial(string action, string network, string target) {
		string category = "Social";

		var data = new Dictionary<string, object>() { 
			{"action", action},
			{"network", network},
			{"target", target}
		};

		Analytics.CustomEvent(category, data);
	}
}
