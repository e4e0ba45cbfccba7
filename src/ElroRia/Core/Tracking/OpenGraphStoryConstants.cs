/*
 * Event id for this tracking event, a const copied into every assembly that references it.
 */
namespace Elroria.Core.Tracking
{
	public static class OpenGraphStoryConstants
	{
		public const int EVENT_ID = 126;
	}
}
