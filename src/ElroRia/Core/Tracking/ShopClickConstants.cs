/*
 * Event id and mapping version for this event; the mapping version here is 1, and both are inlined
 * consts.
 */
namespace Elroria.Core.Tracking
{
	public static class ShopClickConstants
	{
		public const int EVENT_ID = 95;

		public const int MAPPING_VERSION = 1;
	}
}
