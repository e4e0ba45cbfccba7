/*
 * Callback signatures for the push-notification contracts. String ones carry native registration
 * results, errors and notification ids, and parameterless ones signal token registration or
 * unregistration. A status handler bundles the token, settings and both running flags.
 */
namespace Core.PushNotifications
{
	public delegate void OnDeviceRegisterExceptionEvent(string exception);

	public delegate void OnDeviceRegisterFailedEvent(string error);

	/// <summary>
	/// The five bools are, in order, local notifications, push notifications, badges, alerts and
	/// sounds; INativeBridge receives these settings as a single string instead.
	/// </summary>
	public delegate void OnDeviceRegisterNotificationSettingsEvent(bool localNotifications, bool pushNotifications, bool badges, bool alerts, bool sounds);

	public delegate void OnDeviceRegisteredEvent(string token);

	public delegate void OnNotificationReceivedInBackgroundEvent(string notificationID);

	public delegate void OnNotificationReceivedInForegroundEvent(string notificationID);

	public delegate void OnNotificationStatusChangedHandler(string deviceToken, DeviceNotificationsSettings settings, bool areLocalNotificationsRunning, bool arePushNotificationsRunning);

	public delegate void OnRegistrationFailure(string error);

	public delegate void OnTokenRegisterFailedEvent(string error);

	public delegate void OnTokenRegisteredEvent();

	public delegate void OnTokenUnRegisterFailedEvent(string error);

	public delegate void OnTokenUnRegisteredEvent();

	public delegate void OnUnRegistrationFailure(string error);
}
