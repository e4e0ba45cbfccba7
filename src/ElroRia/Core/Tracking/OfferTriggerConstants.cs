/*
 * Event id and mapping version for this event; the mapping version here is 1, and both are consts.
 */
namespace Elroria.Core.Tracking
{
	public static class OfferTriggerConstants
	{
		public const int EVENT_ID = 124;

		public const int MAPPING_VERSION = 1;
	}
}
