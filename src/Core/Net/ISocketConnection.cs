using Core.Logging;
using System;
using System.Net.Sockets;

namespace Core.Net
{
	/// <summary>
	/// Socket-level contract: Connect and Disconnect, Send and Receive each taking a StateObject,
	/// and PollConnection. It also exposes a settable ConnectionError, a NetworkStatus and a single
	/// disconnected event.
	/// </summary>
	public interface ISocketConnection : IDisposable
	{
		event OnDisconnectedHandler OnDisconnectedHandler;

		void Connect(string host, int port);

		void Disconnect(bool terminateWithoutMercy = false);

		void Send(StateObject sendState);

		void Receive(StateObject receiveState);

		void PollConnection();

		ConnectionError ConnectionError { get; set; }

		NetworkStatus Status { get; }
	}
}
