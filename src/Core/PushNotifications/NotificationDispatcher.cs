/*
 * Receives the device notification layer's answers as method calls with one string each and
 * re-raises them as typed events. NotificationService subscribes to all six events in its
 * constructor and makes this component's GameObject the device listener in Enable. The settings
 * answer is the only one parsed, into five booleans; the others are passed on unchanged. Each
 * event is raised only when it has subscribers, so an answer that arrives with none is dropped.
 */
using System;
using Core.Logging;
using UnityEngine;

namespace Core.PushNotifications
{
	/// <summary>
	/// The component the device's notification layer sends its answers to (by message name, one
	/// string argument each). It turns them into typed events. Notification settings arrive as
	/// five comma-separated flags, "1"/"0" or "true"/"false", in the order local, push, badges,
	/// alerts, sounds.
	/// </summary>
	public class NotificationDispatcher : MonoBehaviour, INativeBridge, INotificationDispatcher
	{
		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<NotificationDispatcher>();

		public event OnDeviceRegisteredEvent OnDeviceRegistered;

		public event OnDeviceRegisterFailedEvent OnDeviceRegisterFailed;

		public event OnDeviceRegisterExceptionEvent OnDeviceRegisterException;

		public event OnDeviceRegisterNotificationSettingsEvent OnDeviceRegisterNotificationSettings;

		public event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;

		public event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;

		public void NativeRegisterSuccess(string token)
		{
			if (OnDeviceRegistered != null)
				OnDeviceRegistered(token);
		}

		public void NativeRegisterFail(string error)
		{
			if (OnDeviceRegisterFailed != null)
				OnDeviceRegisterFailed(error);
		}

		public void NativeRegisterException(string exception)
		{
			if (OnDeviceRegisterException != null)
				OnDeviceRegisterException(exception);
		}

		public void NativeRegisterNotificationSettings(string settings)
		{
			// A null answer becomes an empty string. Split then yields one part, so the length
			// check below rejects it instead of throwing.
			string[] parts = (settings ?? "").Split(',');
			if (parts.Length != 5)
			{
				Logger.Warn("Unreadable notification settings: " + settings);
				return;
			}
			bool[] flags = new bool[5];
			for (int i = 0; i < 5; i++)
			{
				string part = parts[i].Trim();
				// Anything other than "1" or "true" in any case reads as false, such as "0", "yes"
				// or an empty part. E.g. " 1,0,TRUE,false,1" turns on local, badges and sounds
				// only.
				flags[i] = part == "1" || part.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			if (OnDeviceRegisterNotificationSettings != null)
				OnDeviceRegisterNotificationSettings(flags[0], flags[1], flags[2], flags[3], flags[4]);
		}

		public void NativeNotificationReceivedInBackground(string notificationID)
		{
			if (OnNotificationReceivedInBackground != null)
				OnNotificationReceivedInBackground(notificationID);
		}

		public void NativeNotificationReceivedInForeground(string notificationID)
		{
			if (OnNotificationReceivedInForeground != null)
				OnNotificationReceivedInForeground(notificationID);
		}
	}
}
