/*
 * Event id and mapping version for this event, as consts inlined at compile time.
 */
namespace Elroria.Core.Tracking
{
	public static class PspLoadedConstants
	{
		public const int EVENT_ID = 74;

		public const int MAPPING_VERSION = 2;
	}
}
