/*
 * Event id and mapping version for this event, as consts inlined into the assemblies that use
 * them.
 */
namespace Elroria.Core.Tracking
{
	public static class ClientFunnelConstants
	{
		public const int EVENT_ID = 142;

		public const int MAPPING_VERSION = 1;
	}
}
