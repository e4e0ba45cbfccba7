/*
 * Keeps the app's view of notification state and forwards scheduling calls to the device wrapper.
 * The constructor subscribes to the dispatcher, whose callbacks update UserSettings, DeviceToken
 * and the two running flags. Each of the three state callbacks, and Disable, ends in
 * StatusChanged, which reports all four values together. Push counts as running only when the
 * service is enabled, the user allows push and a token is known. Local counts as running only when
 * the service is enabled and the user allows local notifications. Token and settings answers are
 * handled in either order, since each recomputes from what is known so far.
 */
using System;
using System.Collections;
using Core.Logging;

namespace Core.PushNotifications
{
	/// <summary>
	/// Local and push notifications of the device. Enable asks the device for the user's
	/// notification settings and registers for remote notifications; the answers arrive through
	/// the dispatcher and are reported with OnNotificationStatusChangedHandler. Local
	/// notifications are scheduled only while the user allows them.
	/// </summary>
	public class NotificationService : INotificationService
	{
		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<NotificationService>();

		private readonly INativeWrapper device;
		private readonly NotificationDispatcher dispatcher;
		private bool enabled;

		internal NotificationService(INativeWrapper device, NotificationDispatcher dispatcher)
		{
			this.device = device;
			this.dispatcher = dispatcher;
			// All flags start false until the first settings answer, so nothing counts as running
			// before the device has answered.
			UserSettings = new DeviceNotificationsSettings(false, false, false, false, false);
			dispatcher.OnDeviceRegistered += OnDeviceRegistered;
			dispatcher.OnDeviceRegisterFailed += OnRegisterFailed;
			// Registration exceptions take the same path as failures: the token is cleared, push
			// stops and the failure handler is raised with the exception text.
			dispatcher.OnDeviceRegisterException += OnRegisterFailed;
			dispatcher.OnDeviceRegisterNotificationSettings += OnSettings;
			dispatcher.OnNotificationReceivedInBackground += id => { if (OnNotificationReceivedInBackground != null) OnNotificationReceivedInBackground(id); };
			dispatcher.OnNotificationReceivedInForeground += id => { if (OnNotificationReceivedInForeground != null) OnNotificationReceivedInForeground(id); };
		}

		public event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;

		public event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;

		public event OnNotificationStatusChangedHandler OnNotificationStatusChangedHandler;

		public event OnRegistrationFailure OnRegistrationFailureHandler;

		public event OnUnRegistrationFailure OnUnregistrationFailureHandler;

		public DeviceNotificationsSettings UserSettings { get; private set; }

		public string DeviceToken { get; private set; }

		public string Alias { get; private set; }

		public ArrayList Tags { get; private set; }

		public bool ArePushNotificationsRunning { get; private set; }

		public bool AreLocalNotificationsRunning { get; private set; }

		public int AppIconBadgeNumber
		{
			get { return device.AppIconBadgeNumber; }
			set { device.AppIconBadgeNumber = value; }
		}

		public void Enable()
		{
			Enable(null, null);
		}

		public void Enable(string alias, ArrayList tags)
		{
			Alias = alias;
			Tags = tags;
			enabled = true;
			// The listener is set before the requests below, so that their answers are delivered
			// to the dispatcher's object.
			device.SetListener(dispatcher.gameObject);
			device.RequestNotificationsPermission();
			device.RequestUserNotificationSettings();
			device.RegisterForRemoteNotifications(CoreNotificationsSettings.Instance.SenderId);
		}

		public void Disable()
		{
			// Clears the token and both running flags but keeps UserSettings, so the status sent
			// below still shows what the user allows.
			enabled = false;
			DeviceToken = null;
			ArePushNotificationsRunning = false;
			AreLocalNotificationsRunning = false;
			device.RemoveListener();
			StatusChanged();
		}

		/// <summary>
		/// time is the moment to show it, in Unix seconds.
		/// </summary>
		public void ScheduleLocalNotification(string message, long time, string title, int recurrenceType, int notificationID)
		{
			// Depends on the last settings answer. Before it arrives, or after Disable, calls are
			// only logged and dropped.
			if (!AreLocalNotificationsRunning)
			{
				Logger.Info("Local notification " + notificationID + " not scheduled: local notifications are off");
				return;
			}
			device.ScheduleLocalNotification(message, time, title, recurrenceType, notificationID);
		}

		/// <summary>
		/// time is the delay from now, in seconds.
		/// </summary>
		public void ScheduleDelayedLocalNotification(string message, long time, string title, int recurrenceType, int notificationID)
		{
			// Turns the delay into an absolute time: with now at T seconds, a delay of 3600
			// schedules at T + 3600. The same running check then applies.
			ScheduleLocalNotification(message, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + time, title, recurrenceType, notificationID);
		}

		public void CancelLocalNotification(int notificationID)
		{
			device.CancelLocalNotification(notificationID);
		}

		public void Pause(bool pauseStatus)
		{
			if (pauseStatus)
				device.SetAppInBackground();
			else
				device.SetAppInForeground();
		}

		public void Dispose()
		{
			// Disable runs only when enabled, so disposing a never-enabled or already disabled
			// service raises no status change.
			if (enabled)
				Disable();
		}

		private void OnDeviceRegistered(string token)
		{
			DeviceToken = token;
			// Push also needs the user's push setting. If the token arrives before the settings
			// answer, OnSettings turns push on later.
			ArePushNotificationsRunning = enabled && UserSettings.PushNotifications;
			StatusChanged();
		}

		private void OnRegisterFailed(string error)
		{
			Logger.Warn("Remote notification registration failed: " + error);
			DeviceToken = null;
			ArePushNotificationsRunning = false;
			if (OnRegistrationFailureHandler != null)
				OnRegistrationFailureHandler(error);
			StatusChanged();
		}

		private void OnSettings(bool local, bool push, bool badges, bool alerts, bool sounds)
		{
			UserSettings = new DeviceNotificationsSettings(local, push, badges, alerts, sounds);
			AreLocalNotificationsRunning = enabled && local;
			// A token is required here too, so settings that arrive before registration leave push
			// off until OnDeviceRegistered.
			ArePushNotificationsRunning = enabled && push && DeviceToken != null;
			StatusChanged();
		}

		private void StatusChanged()
		{
			if (OnNotificationStatusChangedHandler != null)
				OnNotificationStatusChangedHandler(DeviceToken, UserSettings, AreLocalNotificationsRunning, ArePushNotificationsRunning);
		}
	}
}
