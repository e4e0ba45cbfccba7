/*
 * Wire format of the game socket (the server and its stand-ins use the same):
 *
 *   Every message is one frame:
 *     bytes 0..3   N, the body length in bytes: 32-bit signed, big-endian. It counts the body
 *                  only, not these 8 header bytes. 0 <= N <= ConnectionSettings.MaxMessageSize.
 *     bytes 4..7   the command number: 32-bit signed, big-endian.
 *     bytes 8..    N bytes of body: the command's protobuf serialization.
 *
 *   Frames follow each other back to back, with nothing in between, in both directions.
 *   Example: command 1012 with the 3-byte body 0A 01 41 is
 *     00 00 00 03  00 00 03 F4  0A 01 41
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Core.Logging;

namespace Core.Net
{
	/// <summary>
	/// Frames BinaryServerCommands over a socket connection. Connect starts a background thread
	/// that connects and then reads frames into a queue; Update (on the engine's thread) raises
	/// the connection events and GetNextQueuedMessage hands out the received commands, both in
	/// the order things happened; a Disconnect call raises OnDisconnectedHandler before it returns
	/// and drops what is still queued. Commands sent while connecting go out once connected; commands
	/// that cannot be sent are handed back through OnUnsentMessagesHandler on the next Update.
	/// </summary>
	public class BinaryConnectionProtocol : IConnectionProtocol
	{
		public const int HeaderSize = 8;

		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<BinaryConnectionProtocol>();

		private enum ItemKind
		{
			Connected,
			Failed,
			Lost,
			Disconnected,
			Message
		}

		private class Item
		{
			public ItemKind Kind;
			public int Generation;
			public ConnectionError Error;
			public BinaryServerCommand Message;
		}

		private readonly object sync = new object();
		private readonly Queue<Item> incoming = new Queue<Item>();
		private readonly Queue<BinaryServerCommand> pending = new Queue<BinaryServerCommand>();
		private Queue<BinaryServerCommand> unsent = new Queue<BinaryServerCommand>();
		private readonly Func<ISocketConnection> connectionFactory;
		private ISocketConnection connection;
		private NetworkStatus status = NetworkStatus.NONE;
		private bool closingByUs;
		private int generation;

		public BinaryConnectionProtocol() : this(() => new SocketConnection())
		{
		}

		public BinaryConnectionProtocol(Func<ISocketConnection> connectionFactory)
		{
			this.connectionFactory = connectionFactory;
		}

		public event OnConnectedHandler OnConnectedHandler;

		public event OnDisconnectedHandler OnDisconnectedHandler;

		public event OnConnectionFailedHandler OnConnectionFailedHandler;

		public event OnUnsentMessagesHandler OnUnsentMessagesHandler;

		public event OnConnectionLostHandler OnConnectionLostHandler;

		/// <summary>
		/// The state as the engine thread has been told it: it changes when Update raises the
		/// matching event (or at once for Connect/Disconnect calls).
		/// </summary>
		public NetworkStatus Status
		{
			get { lock (sync) return status; }
		}

		public void Connect(string host, int port)
		{
			lock (sync)
			{
				if (status == NetworkStatus.CONNECTING || status == NetworkStatus.CONNECTED)
				{
					Logger.Warn("Connect ignored, already " + status);
					return;
				}
				if (connection != null)
					connection.Dispose();
				generation++;
				closingByUs = false;
				status = NetworkStatus.CONNECTING;
				connection = connectionFactory();
				ISocketConnection conn = connection;
				int gen = generation;
				Thread worker = new Thread(() => Run(conn, host, port, gen));
				worker.IsBackground = true;
				worker.Name = "CoreNet " + host + ":" + port;
				worker.Start();
			}
		}

		public void Disconnect(bool terminateWithoutMercy = false)
		{
			ISocketConnection conn;
			lock (sync)
			{
				if (connection == null || status == NetworkStatus.NONE || status == NetworkStatus.DISCONNECTED)
					return;
				closingByUs = true;
				status = NetworkStatus.DISCONNECTING;
				conn = connection;
				generation++;
			}
			conn.Disconnect(terminateWithoutMercy);
			Raise(new Item { Kind = ItemKind.Disconnected });
		}

		public void Send(BinaryServerCommand cmd)
		{
			ISocketConnection conn;
			lock (sync)
			{
				if (status == NetworkStatus.CONNECTING)
				{
					pending.Enqueue(cmd);
					return;
				}
				if (status != NetworkStatus.CONNECTED)
				{
					unsent.Enqueue(cmd);
					return;
				}
				conn = connection;
			}
			SendNow(conn, cmd);
		}

		/// <summary>
		/// Raises the queued connection events up to the next received command (which
		/// GetNextQueuedMessage hands out), then reports unsent commands.
		/// </summary>
		public void Update()
		{
			while (true)
			{
				Item item;
				lock (sync)
				{
					DropStale();
					if (incoming.Count == 0 || incoming.Peek().Kind == ItemKind.Message)
						break;
					item = incoming.Dequeue();
				}
				Raise(item);
			}

			Queue<BinaryServerCommand> failed = null;
			lock (sync)
			{
				if (unsent.Count > 0)
				{
					failed = unsent;
					unsent = new Queue<BinaryServerCommand>();
				}
			}
			if (failed != null)
			{
				Logger.Warn(failed.Count + " command(s) could not be sent");
				OnUnsentMessagesHandler handler = OnUnsentMessagesHandler;
				if (handler != null)
					handler(failed);
			}
		}

		/// <summary>
		/// The next received command if it is next in line, otherwise null (nothing received, or a
		/// connection event comes first and Update has to raise it).
		/// </summary>
		public BinaryServerCommand GetNextQueuedMessage()
		{
			lock (sync)
			{
				DropStale();
				if (incoming.Count == 0 || incoming.Peek().Kind != ItemKind.Message)
					return null;
				return incoming.Dequeue().Message;
			}
		}

		public byte[] Serialize(BinaryServerCommand message)
		{
			byte[] payload = message.Payload;
			byte[] frame = new byte[HeaderSize + payload.Length];
			WriteInt32(frame, 0, payload.Length);
			WriteInt32(frame, 4, message.CommandID);
			Buffer.BlockCopy(payload, 0, frame, HeaderSize, payload.Length);
			return frame;
		}

		/// <summary>
		/// Reads the single frame at the start of data.
		/// </summary>
		public BinaryServerCommand deserialize(byte[] data)
		{
			if (data == null || data.Length < HeaderSize)
				throw new InvalidDataException("Incomplete frame header");
			int length = ReadInt32(data, 0);
			if (length < 0 || HeaderSize + length > data.Length)
				throw new InvalidDataException("Frame body of " + length + " bytes does not fit " + data.Length + " bytes");
			byte[] payload = new byte[length];
			Buffer.BlockCopy(data, HeaderSize, payload, 0, length);
			return new BinaryServerCommand(ReadInt32(data, 4), payload);
		}

		/// <summary>
		/// Takes every complete frame out of state (queueing its command) and keeps the partial
		/// rest at the front. Returns a larger StateObject when the next frame does not fit.
		/// Throws InvalidDataException for an impossible length.
		/// </summary>
		public StateObject ProcessRawData(StateObject state)
		{
			int gen;
			lock (sync)
				gen = generation;
			return ProcessRawData(state, gen);
		}

		public void Dispose()
		{
			Disconnect(true);
			lock (sync)
			{
				generation++;
				incoming.Clear();
				pending.Clear();
				unsent.Clear();
				connection = null;
				status = NetworkStatus.DISCONNECTED;
			}
		}

		private StateObject ProcessRawData(StateObject state, int gen)
		{
			int offset = 0;
			while (state.Length - offset >= HeaderSize)
			{
				int length = ReadInt32(state.Buffer, offset);
				if (length < 0 || length > ConnectionSettings.MaxMessageSize)
					throw new InvalidDataException("Invalid frame length " + length);
				int frameSize = HeaderSize + length;
				if (state.Length - offset < frameSize)
				{
					if (frameSize > state.Buffer.Length)
					{
						state.Consume(offset);
						offset = 0;
						state = state.Grow(frameSize);
					}
					break;
				}
				byte[] payload = new byte[length];
				Buffer.BlockCopy(state.Buffer, offset + HeaderSize, payload, 0, length);
				Enqueue(new Item { Kind = ItemKind.Message, Generation = gen, Message = new BinaryServerCommand(ReadInt32(state.Buffer, offset + 4), payload) });
				offset += frameSize;
			}
			if (offset > 0)
				state.Consume(offset);
			return state;
		}

		/// <summary>
		/// Background thread: connect, then read and split frames until the connection ends.
		/// </summary>
		private void Run(ISocketConnection conn, string host, int port, int gen)
		{
			conn.Connect(host, port);
			if (conn.Status != NetworkStatus.CONNECTED)
			{
				ConnectionError error = conn.ConnectionError ?? new ConnectionError(SocketConnectionErrors.SOCKET_ERROR, "Connecting failed");
				Enqueue(new Item { Kind = WasClosedByUs() ? ItemKind.Disconnected : ItemKind.Failed, Generation = gen, Error = error });
				return;
			}
			Enqueue(new Item { Kind = ItemKind.Connected, Generation = gen });

			StateObject state = new StateObject(ConnectionSettings.DefaultBufferSize);
			try
			{
				while (conn.Status == NetworkStatus.CONNECTED)
				{
					if (state.FreeSpace == 0)
						state = state.Grow(state.Buffer.Length * 2);
					conn.Receive(state);
					state = ProcessRawData(state, gen);
				}
			}
			catch (Exception e)
			{
				Logger.Warn("Connection to " + host + ":" + port + " dropped", e);
				conn.ConnectionError = new ConnectionError(SocketConnectionErrors.SOCKET_ERROR, e.Message);
				conn.Disconnect(true);
			}
			Enqueue(new Item { Kind = WasClosedByUs() ? ItemKind.Disconnected : ItemKind.Lost, Generation = gen });
		}

		private void Raise(Item item)
		{
			if (item.Kind == ItemKind.Connected)
			{
				BinaryServerCommand[] queued;
				ISocketConnection conn;
				lock (sync)
				{
					status = NetworkStatus.CONNECTED;
					queued = pending.ToArray();
					pending.Clear();
					conn = connection;
				}
				foreach (BinaryServerCommand cmd in queued)
					SendNow(conn, cmd);
				OnConnectedHandler connected = OnConnectedHandler;
				if (connected != null)
					connected();
				return;
			}

			lock (sync)
			{
				status = NetworkStatus.DISCONNECTED;
				while (pending.Count > 0)
					unsent.Enqueue(pending.Dequeue());
			}
			switch (item.Kind)
			{
				case ItemKind.Failed:
					OnConnectionFailedHandler failed = OnConnectionFailedHandler;
					if (failed != null)
						failed(item.Error);
					break;
				case ItemKind.Lost:
					OnConnectionLostHandler lost = OnConnectionLostHandler;
					if (lost != null)
						lost();
					break;
				default:
					OnDisconnectedHandler disconnected = OnDisconnectedHandler;
					if (disconnected != null)
						disconnected();
					break;
			}
		}

		private void SendNow(ISocketConnection conn, BinaryServerCommand cmd)
		{
			try
			{
				conn.Send(new StateObject(Serialize(cmd)));
			}
			catch (Exception e)
			{
				Logger.Warn("Sending command " + cmd.CommandID + " failed: " + e.Message);
				lock (sync)
					unsent.Enqueue(cmd);
			}
		}

		private bool WasClosedByUs()
		{
			lock (sync)
				return closingByUs;
		}

		private void Enqueue(Item item)
		{
			lock (sync)
				incoming.Enqueue(item);
		}

		private void DropStale()
		{
			while (incoming.Count > 0 && incoming.Peek().Generation != generation)
				incoming.Dequeue();
		}

		private static int ReadInt32(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		private static void WriteInt32(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}
	}
}
