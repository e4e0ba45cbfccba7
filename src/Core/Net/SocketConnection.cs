using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Core.Logging;

namespace Core.Net
{
	/// <summary>
	/// A TCP client socket. Connect blocks (up to ConnectionSettings.ConnectTimeoutMilliseconds)
	/// and reports failure through Status and ConnectionError rather than by throwing; Receive
	/// blocks until bytes arrive. OnDisconnectedHandler fires once, on whichever thread notices
	/// that the connection ended (remote close, error or Disconnect).
	/// </summary>
	public class SocketConnection : ISocketConnection
	{
		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<SocketConnection>();

		private readonly object sync = new object();
		private readonly object sendSync = new object();
		private Socket socket;
		private volatile NetworkStatus status = NetworkStatus.NONE;
		private bool closeRequested;

		public event OnDisconnectedHandler OnDisconnectedHandler;

		public ConnectionError ConnectionError { get; set; }

		public NetworkStatus Status
		{
			get { return status; }
		}

		public void Connect(string host, int port)
		{
			status = NetworkStatus.CONNECTING;
			IReachabilityStatusProvider reachability = ConnectionSettings.Reachability;
			if (reachability != null && reachability.InternetReachability == NetworkReachabilityStatus.NotReachable)
			{
				Fail(SocketConnectionErrors.NO_INTERNET, "No internet connection");
				return;
			}
			if (string.IsNullOrEmpty(host) || port <= 0 || port > 65535)
			{
				Fail(SocketConnectionErrors.INVALID_ENDPOINT, "Invalid endpoint " + host + ":" + port);
				return;
			}

			IPAddress[] addresses;
			try
			{
				addresses = Dns.GetHostAddresses(host);
			}
			catch (Exception e)
			{
				Fail(SocketConnectionErrors.INVALID_ENDPOINT, "Cannot resolve " + host + ": " + e.Message);
				return;
			}
			if (addresses.Length == 0)
			{
				Fail(SocketConnectionErrors.INVALID_ENDPOINT, "No address for " + host);
				return;
			}

			// A dual-mode socket reaches IPv4 and IPv6 addresses alike.
			Socket s;
			if (Socket.OSSupportsIPv6)
			{
				s = new Socket(SocketType.Stream, ProtocolType.Tcp);
			}
			else
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				addresses = Array.FindAll(addresses, a => a.AddressFamily == AddressFamily.InterNetwork);
			}
			s.NoDelay = true;
			lock (sync)
			{
				if (closeRequested)
				{
					s.Close();
					Fail(SocketConnectionErrors.SOCKET_ERROR, "Disconnected while connecting");
					return;
				}
				socket = s;
			}

			try
			{
				Task connecting = s.ConnectAsync(addresses, port);
				if (!connecting.Wait(ConnectionSettings.ConnectTimeoutMilliseconds))
				{
					s.Close();
					Fail(SocketConnectionErrors.TIME_OUT, "Connecting to " + host + ":" + port + " timed out");
					return;
				}
			}
			catch (Exception e)
			{
				s.Close();
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				Fail(SocketConnectionErrors.SOCKET_ERROR, "Connecting to " + host + ":" + port + " failed: " + inner.Message);
				return;
			}

			lock (sync)
			{
				if (closeRequested)
				{
					s.Close();
					Fail(SocketConnectionErrors.SOCKET_ERROR, "Disconnected while connecting");
					return;
				}
				status = NetworkStatus.CONNECTED;
			}
			Logger.Debug("Connected to " + host + ":" + port);
		}

		public void Disconnect(bool terminateWithoutMercy = false)
		{
			Socket s;
			lock (sync)
			{
				closeRequested = true;
				s = socket;
				if (s == null || status == NetworkStatus.DISCONNECTED)
					return;
				status = NetworkStatus.DISCONNECTING;
			}
			try
			{
				if (terminateWithoutMercy)
					s.LingerState = new LingerOption(true, 0);
				else
					s.Shutdown(SocketShutdown.Both);
			}
			catch (Exception e)
			{
				Logger.Debug("Shutdown: " + e.Message);
			}
			Closed();
		}

		/// <summary>
		/// Writes all of sendState.Buffer[0..Length). Throws when the socket is gone or breaks,
		/// after marking the connection closed.
		/// </summary>
		public void Send(StateObject sendState)
		{
			Socket s = socket;
			if (s == null || status != NetworkStatus.CONNECTED)
				throw new InvalidOperationException("Not connected");
			try
			{
				lock (sendSync)
				{
					int sent = 0;
					while (sent < sendState.Length)
						sent += s.Send(sendState.Buffer, sent, sendState.Length - sent, SocketFlags.None);
				}
			}
			catch (Exception e)
			{
				if (ConnectionError == null)
					ConnectionError = new ConnectionError(SocketConnectionErrors.SOCKET_ERROR, "Send failed: " + e.Message);
				Closed();
				throw;
			}
		}

		/// <summary>
		/// Reads what is available (blocking until something is) into the free part of
		/// receiveState.Buffer and adds it to Length. A closed or broken connection ends in
		/// status DISCONNECTED with nothing added.
		/// </summary>
		public void Receive(StateObject receiveState)
		{
			Socket s = socket;
			if (s == null || status != NetworkStatus.CONNECTED)
				return;
			try
			{
				int read = s.Receive(receiveState.Buffer, receiveState.Length, receiveState.FreeSpace, SocketFlags.None);
				if (read > 0)
				{
					receiveState.Length += read;
					return;
				}
			}
			catch (Exception e)
			{
				if (!closeRequested && ConnectionError == null)
					ConnectionError = new ConnectionError(SocketConnectionErrors.SOCKET_ERROR, "Receive failed: " + e.Message);
			}
			Closed();
		}

		/// <summary>
		/// Notices a connection the peer closed. Only safe when no other thread is reading.
		/// </summary>
		public void PollConnection()
		{
			Socket s = socket;
			if (s == null || status != NetworkStatus.CONNECTED)
				return;
			try
			{
				if (s.Poll(0, SelectMode.SelectRead) && s.Available == 0)
					Closed();
			}
			catch (Exception)
			{
				Closed();
			}
		}

		public void Dispose()
		{
			Disconnect(true);
		}

		private void Fail(SocketConnectionErrors code, string message)
		{
			ConnectionError = new ConnectionError(code, message);
			status = NetworkStatus.DISCONNECTED;
			Logger.Warn(ConnectionError);
		}

		private void Closed()
		{
			Socket s;
			lock (sync)
			{
				if (status == NetworkStatus.DISCONNECTED)
					return;
				status = NetworkStatus.DISCONNECTED;
				s = socket;
				socket = null;
			}
			if (s != null)
				s.Close();
			OnDisconnectedHandler handler = OnDisconnectedHandler;
			if (handler != null)
				handler();
		}
	}
}
