/*
 * Event id and mapping version for this event; changes to these consts need the callers rebuilt.
 */
namespace Elroria.Core.Tracking
{
	public static class MobileDeviceInformationConstants
	{
		public const int EVENT_ID = 70;

		public const int MAPPING_VERSION = 2;
	}
}
