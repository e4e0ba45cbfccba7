/*
 * Holds one immutable snapshot of the five notification permission flags, set only by the
 * constructor. NotificationService builds one from each settings answer and passes it along with
 * every status change.
 */
namespace Core.PushNotifications
{
	/// <summary>
	/// What the user allows for this app in the device's notification settings.
	/// </summary>
	public class DeviceNotificationsSettings
	{
		public DeviceNotificationsSettings(bool localNotifications, bool pushNotifications, bool badges, bool alerts, bool sounds)
		{
			LocalNotifications = localNotifications;
			PushNotifications = pushNotifications;
			Badges = badges;
			Alerts = alerts;
			Sounds = sounds;
		}

		public bool LocalNotifications { get; private set; }

		public bool PushNotifications { get; private set; }

		public bool Badges { get; private set; }

		public bool Alerts { get; private set; }

		public bool Sounds { get; private set; }

		public override string ToString()
		{
			// Bools print as True/False, e.g. "local=True push=False badges=True alerts=True
			// sounds=False".
			return "local=" + LocalNotifications + " push=" + PushNotifications + " badges=" + Badges + " alerts=" + Alerts + " sounds=" + Sounds;
		}
	}
}
