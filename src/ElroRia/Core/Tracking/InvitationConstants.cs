/*
 * Event id for this tracking event; callers keep the old value until they are recompiled.
 */
namespace Elroria.Core.Tracking
{
	public static class InvitationConstants
	{
		public const int EVENT_ID = 97;
	}
}
