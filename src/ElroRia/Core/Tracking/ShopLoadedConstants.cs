/*
 * Event id and mapping version for this event, as consts fixed into callers when they compile.
 */
namespace Elroria.Core.Tracking
{
	public static class ShopLoadedConstants
	{
		public const int EVENT_ID = 66;

		public const int MAPPING_VERSION = 2;
	}
}
