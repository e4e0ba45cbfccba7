/*
 * Event id and mapping version for this event; changing these consts requires rebuilding their
 * callers.
 */
namespace Elroria.Core.Tracking
{
	public static class DesktopDeviceInformationConstants
	{
		public const int EVENT_ID = 86;

		public const int MAPPING_VERSION = 2;
	}
}
