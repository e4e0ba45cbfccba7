/*
 * Result of an HTTP exchange: OK, a general ERROR or ENC_ERROR; OK is 0 and so the default value.
 */
namespace Core.HTTP
{
	public enum NetStatus
	{
		OK,
		ERROR,
		ENC_ERROR
	}
}
