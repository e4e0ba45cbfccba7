/*
 * Event id and mapping version for this event, consts copied into the code that uses them.
 */
namespace Elroria.Core.Tracking
{
	public static class PushNotificationSentConstants
	{
		public const int EVENT_ID = 68;

		public const int MAPPING_VERSION = 2;
	}
}
