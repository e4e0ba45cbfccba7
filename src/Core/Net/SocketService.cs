using System;

namespace Core.Net
{
	/// <summary>
	/// The game's socket: a connection protocol whose events and received commands are raised on
	/// the engine thread when OnFrameUpdate runs (the network module calls it every frame); a
	/// Disconnect call reports its disconnect before it returns.
	/// </summary>
	public class SocketService : ISocketService
	{
		/// <summary>
		/// Upper bound of commands raised in one frame, so a flood cannot stall a frame forever.
		/// </summary>
		public const int MaxMessagesPerFrame = 500;

		private readonly IConnectionProtocol protocol;
		private readonly Action<float> frameUpdate;

		public SocketService() : this(new BinaryConnectionProtocol())
		{
		}

		public SocketService(IConnectionProtocol protocol)
		{
			this.protocol = protocol;
			frameUpdate = Pump;
			protocol.OnConnectedHandler += () => { if (OnConnectedHandler != null) OnConnectedHandler(); };
			protocol.OnDisconnectedHandler += () => { if (OnDisconnectedHandler != null) OnDisconnectedHandler(); };
			protocol.OnConnectionFailedHandler += error => { if (OnConnectionFailedHandler != null) OnConnectionFailedHandler(error); };
			protocol.OnConnectionLostHandler += () => { if (OnConnectionLostHandler != null) OnConnectionLostHandler(); };
			protocol.OnUnsentMessagesHandler += messages => { if (OnUnsentMessagesHandler != null) OnUnsentMessagesHandler(messages); };
		}

		public event OnConnectedHandler OnConnectedHandler;

		public event OnDisconnectedHandler OnDisconnectedHandler;

		public event OnConnectionFailedHandler OnConnectionFailedHandler;

		public event OnConnectionLostHandler OnConnectionLostHandler;

		public event OnUnsentMessagesHandler OnUnsentMessagesHandler;

		public event OnMessageReceivedHandler OnMessageReceivedHandler;

		[Obsolete("use status instead")]
		public bool IsConnected
		{
			get { return status == NetworkStatus.CONNECTED; }
		}

		public NetworkStatus status
		{
			get { return protocol.Status; }
		}

		public Action<float> OnFrameUpdate
		{
			get { return frameUpdate; }
		}

		public void Connect(string host, int port)
		{
			protocol.Connect(host, port);
		}

		public void Disconnect(bool terminateWithoutMercy = false)
		{
			protocol.Disconnect(terminateWithoutMercy);
		}

		public void Send(BinaryServerCommand cmd)
		{
			protocol.Send(cmd);
		}

		public void Dispose()
		{
			protocol.Dispose();
		}

		/// <summary>
		/// Raises, in arrival order, the connection events and received commands queued since
		/// the last frame.
		/// </summary>
		private void Pump(float deltaTime)
		{
			for (int i = 0; i < MaxMessagesPerFrame; i++)
			{
				protocol.Update();
				BinaryServerCommand message = protocol.GetNextQueuedMessage();
				if (message == null)
					break;
				OnMessageReceivedHandler handler = OnMessageReceivedHandler;
				if (handler != null)
					handler(message);
			}
		}
	}
}
