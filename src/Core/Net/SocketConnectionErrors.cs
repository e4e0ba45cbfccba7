/*
 * Reasons a socket connection can fail: invalid endpoint, socket error, timeout or no internet.
 */
namespace Core.Net
{
	public enum SocketConnectionErrors
	{
		INVALID_ENDPOINT,
		SOCKET_ERROR,
		TIME_OUT,
		NO_INTERNET
	}
}
