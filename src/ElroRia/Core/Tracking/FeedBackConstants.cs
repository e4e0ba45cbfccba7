namespace Elroria.Core.Tracking
{
	/// <summary>
	/// Event id and mapping version for this event, as consts copied into callers at compile time.
	/// </summary>
	public static class FeedbackConstants
	{
		public const int EVENT_ID = 123;

		public const int MAPPING_VERSION = 2;
	}
}
