/*
 * Message layer over a connection. It connects and disconnects and exposes a NetworkStatus. It
 * sends BinaryServerCommand objects, converts between commands and bytes with Serialize and
 * deserialize, and processes raw data on a StateObject. GetNextQueuedMessage hands out the next
 * queued command, and Update is a per-call tick.
 */
using System;

namespace Core.Net
{
	public interface IConnectionProtocol : IDisposable
	{
		event OnConnectedHandler OnConnectedHandler;

		event OnDisconnectedHandler OnDisconnectedHandler;

		event OnConnectionFailedHandler OnConnectionFailedHandler;

		/// <summary>
		/// Subscribers receive the unsent commands as a Queue&lt;BinaryServerCommand&gt;, as the
		/// OnUnsentMessagesHandler signature defines.
		/// </summary>
		event OnUnsentMessagesHandler OnUnsentMessagesHandler;

		event OnConnectionLostHandler OnConnectionLostHandler;

		void Connect(string host, int port);

		void Disconnect(bool terminateWithoutMercy = false);

		void Send(BinaryServerCommand cmd);

		void Update();

		BinaryServerCommand GetNextQueuedMessage();

		byte[] Serialize(BinaryServerCommand message);

		BinaryServerCommand deserialize(byte[] data);

		StateObject ProcessRawData(StateObject state);

		NetworkStatus Status { get; }
	}
}
