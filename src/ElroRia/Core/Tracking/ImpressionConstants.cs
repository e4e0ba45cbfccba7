/*
 * Event id and mapping version for this event, as consts copied into the code that uses them.
 */
namespace Elroria.Core.Tracking
{
	public static class ImpressionConstants
	{
		public const int EVENT_ID = 8;

		public const int MAPPING_VERSION = 2;
	}
}
