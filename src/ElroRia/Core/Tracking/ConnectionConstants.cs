/*
 * Event id and mapping version for this event, as consts copied into referencing code at compile
 * time.
 */
namespace Elroria.Core.Tracking
{
	public static class ConnectionConstants
	{
		public const int EVENT_ID = 2;

		public const int MAPPING_VERSION = 2;
	}
}
