/*
 * Event id and mapping version for this event; as consts, a changed value needs the callers
 * rebuilt.
 */
namespace Elroria.Core.Tracking
{
	public static class CheckOutConstants
	{
		public const int EVENT_ID = 79;

		public const int MAPPING_VERSION = 2;
	}
}
