using System;

namespace Core.Net
{
	/// <summary>
	/// Game-facing socket service that connects, disconnects and sends BinaryServerCommand
	/// messages. Its events cover connect, disconnect, failure, loss, unsent messages and each
	/// received message. OnFrameUpdate exposes an Action&lt;float&gt; through a getter only.
	/// </summary>
	public interface ISocketService : IDisposable
	{
		event OnConnectedHandler OnConnectedHandler;

		event OnDisconnectedHandler OnDisconnectedHandler;

		event OnConnectionFailedHandler OnConnectionFailedHandler;

		event OnConnectionLostHandler OnConnectionLostHandler;

		event OnUnsentMessagesHandler OnUnsentMessagesHandler;

		event OnMessageReceivedHandler OnMessageReceivedHandler;

		void Connect(string host, int port);

		void Disconnect(bool terminateWithoutMercy = false);

		void Send(BinaryServerCommand cmd);

		[Obsolete("use status instead")]
		bool IsConnected { get; }

		/// <summary>
		/// Lower-case status replaces the obsolete IsConnected, giving the full NetworkStatus from
		/// NONE to DISCONNECTED instead of a bool.
		/// </summary>
		NetworkStatus status { get; }

		Action<float> OnFrameUpdate { get; }
	}
}
