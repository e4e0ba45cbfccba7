/*
 * Internal calls out to native notification code. They set or remove a GameObject listener,
 * register for remote notifications, request settings or permission, report the app going to the
 * background or foreground, schedule or cancel local notifications by int id, and read or set the
 * badge number.
 */
using UnityEngine;

namespace Core.PushNotifications
{
	internal interface INativeWrapper
	{
		void SetListener(GameObject gameObject);

		void RemoveListener();

		void RegisterForRemoteNotifications(string projectID);

		void RequestUserNotificationSettings();

		void RequestNotificationsPermission();

		void SetAppInBackground();

		void SetAppInForeground();

		void ScheduleLocalNotification(string message, long timestamp, string title, int recurrenceType, int notificationID);

		void CancelLocalNotification(int notificationID);

		int AppIconBadgeNumber { get; set; }
	}
}
