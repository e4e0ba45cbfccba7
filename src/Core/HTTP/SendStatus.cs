/*
 * Outcome of a send: OK, a network error or an IO error; OK is 0 and so the default value.
 */
namespace Core.HTTP
{
	public enum SendStatus
	{
		OK,
		NET_ERROR,
		IO_ERROR
	}
}
