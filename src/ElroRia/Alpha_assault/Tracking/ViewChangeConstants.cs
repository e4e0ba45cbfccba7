/*
 * Event id for this tracking event; as a const, a changed value reaches callers only after they
 * are recompiled.
 */
namespace ElroRia.Alpha_assault.Tracking
{
	public static class ViewChangeConstants
	{
		public const int EVENT_ID = 114;
	}
}
