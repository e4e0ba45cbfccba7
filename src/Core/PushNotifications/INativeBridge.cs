/*
 * Internal bridge from native notification code to managed events. Each Native... method takes one
 * string from the native side, and the six events line up by name with the six methods to pass
 * results on to managed listeners.
 */
using UnityEngine;

namespace Core.PushNotifications
{
	internal interface INativeBridge
	{
		event OnDeviceRegisteredEvent OnDeviceRegistered;

		event OnDeviceRegisterFailedEvent OnDeviceRegisterFailed;

		event OnDeviceRegisterExceptionEvent OnDeviceRegisterException;

		event OnDeviceRegisterNotificationSettingsEvent OnDeviceRegisterNotificationSettings;

		event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;

		event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;

		void NativeRegisterSuccess(string token);

		void NativeRegisterFail(string error);

		void NativeRegisterException(string exception);

		/// <summary>
		/// Settings arrive here as one string, while OnDeviceRegisterNotificationSettingsEvent
		/// carries five bools, so an implementation has to turn the string into those values before
		/// raising the event.
		/// </summary>
		void NativeRegisterNotificationSettings(string settings);

		void NativeNotificationReceivedInBackground(string notificationID);

		void NativeNotificationReceivedInForeground(string notificationID);
	}
}
