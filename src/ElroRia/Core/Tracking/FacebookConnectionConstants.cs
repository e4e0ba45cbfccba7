/*
 * Event id for this tracking event, a const inlined into the code that references it.
 */
namespace Elroria.Core.Tracking
{
	public static class FacebookConnectionConstants
	{
		public const int EVENT_ID = 98;
	}
}
