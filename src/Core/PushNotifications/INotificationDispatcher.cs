/*
 * Exposes only the background and foreground notification events, each passing a notification id
 * string.
 */
namespace Core.PushNotifications
{
	public interface INotificationDispatcher
	{
		event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;

		event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;
	}
}
