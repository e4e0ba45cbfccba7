// Stand-in for the device's native notification layer (the Android/iOS plugin behind the core
// push-notification module). It behaves like a device without a reachable push service: the
// user allows local notifications, badges, alerts and sounds; remote registration fails.
// Scheduled local notifications are kept in Scheduled; nothing is ever shown.
using System.Collections.Generic;
using UnityEngine;

namespace Core.PushNotifications
{
	public class DeviceNotifications : INativeWrapper
	{
		public class LocalNotification
		{
			public string Title;
			public string Message;
			public long Timestamp;
			public int RecurrenceType;
		}

		private GameObject listener;

		public readonly Dictionary<int, LocalNotification> Scheduled = new Dictionary<int, LocalNotification>();

		public bool InBackground { get; private set; }

		public int AppIconBadgeNumber { get; set; }

		public void SetListener(GameObject gameObject)
		{
			listener = gameObject;
		}

		public void RemoveListener()
		{
			listener = null;
		}

		public void RegisterForRemoteNotifications(string projectID)
		{
			Answer("NativeRegisterFail", "No push service available on this device");
		}

		public void RequestUserNotificationSettings()
		{
			Answer("NativeRegisterNotificationSettings", "1,0,1,1,1");
		}

		public void RequestNotificationsPermission()
		{
		}

		public void SetAppInBackground()
		{
			InBackground = true;
		}

		public void SetAppInForeground()
		{
			InBackground = false;
		}

		public void ScheduleLocalNotification(string message, long timestamp, string title, int recurrenceType, int notificationID)
		{
			Scheduled[notificationID] = new LocalNotification { Title = title, Message = message, Timestamp = timestamp, RecurrenceType = recurrenceType };
		}

		public void CancelLocalNotification(int notificationID)
		{
			Scheduled.Remove(notificationID);
		}

		private void Answer(string method, string argument)
		{
			if (listener)
				listener.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
		}
	}
}
