/*
 * Session kinds; UNKNOWN is value 0, followed by first session, first session after update and
 * regular session.
 */
namespace Elroria.Core.Tracking
{
	public enum SessionType
	{
		UNKNOWN,
		FIRST_SESSION,
		FIRST_SESSION_AFTER_UPDATE,
		REGULAR_SESSION
	}
}
