/*
 * Event id for this tracking event, a const that is inlined into every assembly that references
 * it.
 */
namespace ElroRia.Alpha_assault.Tracking
{
	public static class DialogTrackingConstants
	{
		public const int EVENT_ID = 960;
	}
}
