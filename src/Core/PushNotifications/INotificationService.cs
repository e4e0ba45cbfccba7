/*
 * Public notification service. Enable, optionally with an alias and tags, and Disable switch it on
 * and off, while status changes and registration failures arrive through events. Local
 * notifications are scheduled, scheduled with a delay or cancelled by an integer id. It extends
 * INotificationDispatcher, so the received-notification events are available here too.
 */
using System;
using System.Collections;

namespace Core.PushNotifications
{
	public interface INotificationService : IDisposable, INotificationDispatcher
	{
		/// <summary>
		/// The status event carries the device token, the DeviceNotificationsSettings and both
		/// running flags in a single call.
		/// </summary>
		event OnNotificationStatusChangedHandler OnNotificationStatusChangedHandler;

		event OnRegistrationFailure OnRegistrationFailureHandler;

		event OnUnRegistrationFailure OnUnregistrationFailureHandler;

		DeviceNotificationsSettings UserSettings { get; }

		bool ArePushNotificationsRunning { get; }

		bool AreLocalNotificationsRunning { get; }

		void Enable();

		void Enable(string alias, ArrayList tags);

		void Disable();

		void ScheduleLocalNotification(string message, long time, string title, int recurrenceType, int notificationID);

		void ScheduleDelayedLocalNotification(string message, long time, string title, int recurrenceType, int notificationID);

		void CancelLocalNotification(int notificationID);

		int AppIconBadgeNumber { get; set; }
	}
}
