/*
 * Callback signatures shared by the socket and protocol contracts: parameterless ones for connect,
 * loss, disconnect and host-info success, a ConnectionError for failures, a BinaryServerCommand
 * per received message, and a queue of unsent commands.
 */
using System.Collections.Generic;

namespace Core.Net
{
	public delegate void OnConnectedHandler();

	public delegate void OnConnectionFailedHandler(ConnectionError error);

	public delegate void OnConnectionLostHandler();

	public delegate void OnDisconnectedHandler();

	public delegate void OnGetHostInfoFailedHandler(ConnectionError error);

	public delegate void OnGetHostInfoSuccessHandler();

	public delegate void OnMessageReceivedHandler(BinaryServerCommand msg);

	public delegate void OnUnsentMessagesHandler(Queue<BinaryServerCommand> unsentMessages);
}
