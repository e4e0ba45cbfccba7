/*
 * Event id and mapping version for this event; as consts, they need the callers rebuilt after a
 * change.
 */
namespace Elroria.Core.Tracking
{
	public static class PushNotificationOpenAfterConstants
	{
		public const int EVENT_ID = 69;

		public const int MAPPING_VERSION = 2;
	}
}
