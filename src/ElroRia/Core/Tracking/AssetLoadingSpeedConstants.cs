/*
 * Event id and mapping version for this tracking event, both consts that are copied into
 * referencing code.
 */
namespace Elroria.Core.Tracking
{
	public static class AssetLoadingSpeedConstants
	{
		public const int EVENT_ID = 92;

		public const int MAPPING_VERSION = 2;
	}
}
