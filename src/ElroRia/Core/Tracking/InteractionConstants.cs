/*
 * Event id for this tracking event, a const inlined wherever it is referenced.
 */
namespace Elroria.Core.Tracking
{
	public static class InteractionConstants
	{
		public const int EVENT_ID = 100;
	}
}
