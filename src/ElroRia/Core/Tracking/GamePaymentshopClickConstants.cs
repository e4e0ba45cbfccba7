/*
 * Event id and mapping version for this event, consts that need the callers rebuilt if they
 * change.
 */
namespace Elroria.Core.Tracking
{
	public static class GamePaymentshopClickConstants
	{
		public const int EVENT_ID = 67;

		public const int MAPPING_VERSION = 2;
	}
}
