/*
 * Schedules local notifications through EasyMobile and stores each returned id in PlayerPrefs
 * under a caller-chosen key, so the notification can later be cancelled by that key.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using EasyMobile;
using System;

public static class NotificationsManager{

	public static void CreateNotification(string key, string title, string message, int seconds){

		NotificationContent newContent = new NotificationContent();

		newContent.title = title;
		newContent.body = message;
		// The fire time is relative to now; e.g. 3600 seconds means one hour after the call.
		DateTime selectedDateTimeSpan = DateTime.Now.Add(new TimeSpan(0,0,seconds));

		string id = Notifications.ScheduleLocalNotification(selectedDateTimeSpan, newContent);

		// Reusing a key overwrites the stored id, so only the latest notification for that key can
		// be cancelled through it.
		PlayerPrefs.SetString("LocalNotification_"+key, id);
	}

	public static void CancelNotification(string key){
		string id = PlayerPrefs.GetString("LocalNotification_"+key, string.Empty);

		// Keys with no stored id are ignored.
		if (id != string.Empty)
			Notifications.CancelPendingLocalNotification(id);
	}

	public static void CancelAllNotifications(){
		Notifications.CancelAllPendingLocalNotifications();
	}

}
