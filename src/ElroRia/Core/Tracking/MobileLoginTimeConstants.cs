/*
 * Event id and mapping version for this event, as consts fixed into callers at compile time.
 */
namespace Elroria.Core.Tracking
{
	public static class MobileLoginTimeConstants
	{
		public const int EVENT_ID = 91;

		public const int MAPPING_VERSION = 2;
	}
}
