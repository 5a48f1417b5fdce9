/*
 * Keeps a saved list of boxer ids marked as newly unlocked, and raises OnAlert whenever that list
 * changes. Every access goes through SerializationManager, so AddBoxer and RemoveBoxer load the
 * whole list, edit it and save it back before notifying listeners.
 */
using System.Collections.Generic;
using UnityEngine;
	
public static class AlertManager {

	public static List<string> lastUnlockedBoxer {

		set {
			
			SerializationManager.SaveFile("lastUnlockedBoxer", value);
		}
		get {
			
			return (List<string>)SerializationManager.ReadFileObject("lastUnlockedBoxer", new List<string>());
		}
	}

	public static void AddBoxer(string id){

		List<string> ids = lastUnlockedBoxer;
		// Ids are not checked for duplicates here, so a repeated id is stored twice, and each
		// RemoveBoxer call drops only one copy.
		ids.Add(id);
		lastUnlockedBoxer = ids;
		NotifyAlert();
	}

	public static void RemoveBoxer(string id){
		
		List<string> ids = lastUnlockedBoxer;
		ids.Remove(id);
		lastUnlockedBoxer = ids;
		NotifyAlert();
	}

	public static bool CheckBoxer(string id){
		
		bool haveId = false;
		foreach (string b in lastUnlockedBoxer) {
			if (b == id) {
				haveId = true;
				break;
			}
		}
		return haveId;
	}

	public delegate void EventHandler();
	public static event EventHandler OnAlert;
	
	public static void NotifyAlert(){
		if (OnAlert != null)
			OnAlert();
	}

}
