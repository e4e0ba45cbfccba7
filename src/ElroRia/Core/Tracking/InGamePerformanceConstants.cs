/*
 * Event id for this tracking event; as a const, its value is fixed into callers at compile time.
 */
namespace Elroria.Core.Tracking
{
	public static class InGamePerformanceConstants
	{
		public const int EVENT_ID = 94;
	}
}
