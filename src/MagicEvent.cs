/*
 * Exposes this object's Awake, OnEnable, Start and OnDisable callbacks as inspector UnityEvents;
 * Unity calls them in the order Awake, OnEnable, Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class MagicEvent : MonoBehaviour {

	[System.Serializable]
	public class EventHandler : UnityEvent{}
	public EventHandler OnEnableThis;
	public EventHandler OnDisableThis;
	public EventHandler OnAwakeThis;
	public EventHandler OnStartThis;

	void OnEnable() {
		OnEnableThis.Invoke ();
	}

	void OnDisable() {
		OnDisableThis.Invoke ();
	}

	void Awake() {
		OnAwakeThis.Invoke ();
	}

	void Start() {
		OnStartThis.Invoke ();
	}
}
