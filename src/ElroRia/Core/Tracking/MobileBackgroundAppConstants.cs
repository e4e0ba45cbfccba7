/*
 * Event id and mapping version for this event, as consts inlined into referencing code.
 */
namespace Elroria.Core.Tracking
{
	public static class MobileBackgroundAppConstants
	{
		public const int EVENT_ID = 84;

		public const int MAPPING_VERSION = 2;
	}
}
