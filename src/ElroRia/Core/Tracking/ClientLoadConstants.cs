/*
 * Event id and mapping version for this event; consts, so callers must recompile after any change.
 */
namespace Elroria.Core.Tracking
{
	public static class ClientLoadConstants
	{
		public const int EVENT_ID = 30;

		public const int MAPPING_VERSION = 2;
	}
}
