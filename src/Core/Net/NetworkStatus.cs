/*
 * Connection lifecycle states; NONE is value 0, so a field that is never set reads NONE.
 */
namespace Core.Net
{
	public enum NetworkStatus
	{
		NONE,
		CONNECTING,
		CONNECTED,
		DISCONNECTING,
		DISCONNECTED
	}
}
