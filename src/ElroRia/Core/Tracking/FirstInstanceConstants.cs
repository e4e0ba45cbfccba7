/*
 * Event id and mapping version for this event; as consts, they are inlined into referencing
 * assemblies.
 */
namespace Elroria.Core.Tracking
{
	public static class FirstInstanceConstants
	{
		public const int EVENT_ID = 4;

		public const int MAPPING_VERSION = 2;
	}
}
