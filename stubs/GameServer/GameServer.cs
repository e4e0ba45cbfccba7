// Stand-in for the game server: a TCP server on 127.0.0.1 speaking the game socket's framing
// (src/Core/Net/BinaryConnectionProtocol.cs: 4-byte big-endian body length, 4-byte big-endian
// command number, protobuf body). Each request is answered with the Gen.* reply of its command
// number carrying the request's RequestId; replies are built from the request and from the
// player state the server keeps (GameWorld). Pushes (level up, quest and mailbox updates,
// alliance chat and member events, payment) are sent when their cause happens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Utils;
using SilentOrbit.ProtocolBuffers;

namespace Stubs.GameServer
{
    /// <summary>
    /// The game server stand-in. new GameServer(options).Start() listens on 127.0.0.1 (port 0 =
    /// any free port, see Port); Stop() closes every connection. All requests run one at a time
    /// under one lock, so handlers see a consistent world.
    /// </summary>
    public partial class GameServer : IDisposable
    {
        public class Settings
        {
            /// <summary>JSON file the players are kept in between starts (none: memory only).</summary>
            public string DataFile;
            /// <summary>Folder with Items.xml and Inventories.xml (default: data/Resources of the checkout).</summary>
            public string ResourcesFolder;
            /// <summary>The server version reported by the version check.</summary>
            public string ServerVersion = "1007000";
            /// <summary>Clients older than this (as a number) are refused with CLIENT_VERSION_TOO_OLD.</summary>
            public long MinClientVersion;
            public string StoreUpdateUrl = "market://details?id=local";
            /// <summary>The hard currency packages the payment list offers.</summary>
            public List<PaymentPackage> Packages = new List<PaymentPackage>
            {
                new PaymentPackage { Id = "hc_small", HardCurrency = 100, Price = 199, Currency = "EUR" },
                new PaymentPackage { Id = "hc_large", HardCurrency = 550, BonusInPercent = 10, Price = 899, Currency = "EUR" }
            };
        }

        public class PaymentPackage
        {
            /// <summary>Suffix of the store product id (the product id is "packageName.Id").</summary>
            public string Id;
            public int HardCurrency;
            public int BonusInPercent;
            /// <summary>Price in cents.</summary>
            public int Price;
            public string Currency;
        }

        private class Session
        {
            public TcpClient Client;
            public NetworkStream Stream;
            public readonly object WriteLock = new object();
            public int PlayerId;
            public string Zone;
            public volatile bool Closed;
        }

        private struct Outgoing
        {
            public Session To;
            public int Command;
            public byte[] Body;
            public bool CloseAfter;
        }

        private readonly object sync = new object();
        private readonly List<Session> sessions = new List<Session>();
        private readonly Settings settings;
        private readonly GameCatalog catalog;
        private readonly GameWorld world;
        private TcpListener listener;
        private Thread acceptThread;
        private int timeShift;

        public GameServer(Settings settings = null)
        {
            this.settings = settings ?? new Settings();
            catalog = GameCatalog.Load(this.settings.ResourcesFolder ?? GameCatalog.FindResourcesFolder());
            world = GameWorld.Load(this.settings.DataFile);
        }

        public string Host { get { return "127.0.0.1"; } }

        /// <summary>The port listened on (after Start).</summary>
        public int Port { get; private set; }

        public bool IsRunning { get { return listener != null; } }

        /// <summary>Seconds since 1970 as the server counts them (the clock plus AdvanceTime).</summary>
        public int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + timeShift; }
        }

        /// <summary>Moves the server clock forward (constructions and repairs finish sooner).</summary>
        public void AdvanceTime(int seconds)
        {
            lock (sync) timeShift += seconds;
        }

        /// <summary>The ids of the players whose logins were accepted, oldest first.</summary>
        public int[] AcceptedLogins
        {
            get { lock (sync) return acceptedLogins.ToArray(); }
        }
        private readonly List<int> acceptedLogins = new List<int>();

        /// <summary>Number of registered players.</summary>
        public int PlayerCount
        {
            get { lock (sync) return world.Players.Count; }
        }

        public void Start(int port = 0)
        {
            if (listener != null) throw new InvalidOperationException("Already started");
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
        }

        public void Stop()
        {
            TcpListener l = listener;
            listener = null;
            if (l != null) l.Stop();
            DisconnectAll();
            lock (sync) world.Save(settings.DataFile);
        }

        /// <summary>Drops every client connection, as a lost network would; the server goes on listening.</summary>
        public void DisconnectAll()
        {
            Session[] open;
            lock (sync) open = sessions.ToArray();
            foreach (Session s in open) Close(s);
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            TcpListener l = listener;
            while (l != null && listener == l)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                client.NoDelay = true;
                Session session = new Session { Client = client, Stream = client.GetStream() };
                lock (sync) sessions.Add(session);
                new Thread(() => ReadLoop(session)) { IsBackground = true, Name = "GameServer client" }.Start();
            }
        }

        private void ReadLoop(Session session)
        {
            byte[] header = new byte[8];
            try
            {
                while (!session.Closed)
                {
                    if (!ReadFully(session.Stream, header, 8)) break;
                    int length = ReadInt32(header, 0);
                    int command = ReadInt32(header, 4);
                    if (length < 0 || length > 16 * 1024 * 1024) break;
                    byte[] body = new byte[length];
                    if (!ReadFully(session.Stream, body, length)) break;
                    Process(session, command, body);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close(session);
        }

        private void Process(Session session, int command, byte[] body)
        {
            List<Outgoing> outgoing = new List<Outgoing>();
            lock (sync)
            {
                Call call = new Call(this, session, command, body, outgoing);
                try
                {
                    Dispatch(call);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: command " + command + " failed: " + e);
                    if (!call.Replied) call.Reply(EmptyReply(command, call.RequestId, DataStatusCodeNetwork.DataStatusCodeType.INVALID_INPUT));
                }
                if (!call.Replied) call.Reply(EmptyReply(command, call.RequestId, DataStatusCodeNetwork.DataStatusCodeType.INVALID_INPUT));
                if (settings.DataFile != null) world.Save(settings.DataFile);
            }
            foreach (Outgoing o in outgoing) Send(o);
        }

        private void Send(Outgoing o)
        {
            Session s = o.To;
            if (s.Closed) return;
            byte[] frame = new byte[8 + o.Body.Length];
            WriteInt32(frame, 0, o.Body.Length);
            WriteInt32(frame, 4, o.Command);
            Buffer.BlockCopy(o.Body, 0, frame, 8, o.Body.Length);
            try
            {
                lock (s.WriteLock) s.Stream.Write(frame, 0, frame.Length);
            }
            catch (IOException) { Close(s); }
            catch (ObjectDisposedException) { Close(s); }
            if (o.CloseAfter) Close(s);
        }

        private void Close(Session s)
        {
            lock (sync)
            {
                if (s.Closed) return;
                s.Closed = true;
                sessions.Remove(s);
            }
            try { s.Client.Close(); } catch (Exception) { }
        }

        /// <summary>The logged-in connections of a player (normally one).</summary>
        private IEnumerable<Session> SessionsOf(int playerId)
        {
            foreach (Session s in sessions.ToArray())
                if (!s.Closed && s.PlayerId == playerId) yield return s;
        }

        /// <summary>
        /// One request being handled: reads the request, collects the reply and any pushes.
        /// </summary>
        private class Call
        {
            private readonly GameServer server;
            private readonly List<Outgoing> outgoing;
            public readonly Session Session;
            public readonly int Command;
            public readonly byte[] Body;
            public bool Replied;
            public bool CloseAfterReply;

            public Call(GameServer server, Session session, int command, byte[] body, List<Outgoing> outgoing)
            {
                this.server = server;
                this.outgoing = outgoing;
                Session = session;
                Command = command;
                Body = body;
            }

            public PlayerState Player
            {
                get
                {
                    PlayerState p;
                    return Session.PlayerId != 0 && server.world.Players.TryGetValue(Session.PlayerId, out p) ? p : null;
                }
            }

            /// <summary>Field 1 of the body, which is every request's RequestId.</summary>
            public int RequestId
            {
                get { return Body.Length > 1 && Body[0] == 8 ? (int)ProtocolParser.ReadUInt64(new MemoryStream(Body, 1, Body.Length - 1)) : 0; }
            }

            public T Read<T>() where T : IProtoBuf, new()
            {
                return (T)new T().ToObject(Body);
            }

            public void Reply(IProtoBuf message)
            {
                ReplyRaw(message.ToBytes());
            }

            public void ReplyRaw(byte[] body)
            {
                Replied = true;
                outgoing.Add(new Outgoing { To = Session, Command = Command, Body = body, CloseAfter = CloseAfterReply });
            }

            /// <summary>Sends a server-initiated message (RequestId 0) to every connection of the player.</summary>
            public void Push(int playerId, DataNetworkCommandNetwork.DataNetworkCommandType command, IProtoBuf message)
            {
                foreach (Session s in server.SessionsOf(playerId))
                    PushTo(s, (int)command, message.ToBytes());
            }

            public void PushTo(Session s, int command, byte[] body, bool closeAfter = false)
            {
                outgoing.Add(new Outgoing { To = s, Command = command, Body = body, CloseAfter = closeAfter });
            }
        }

        /// <summary>
        /// A reply of the type the client expects for the command, with only RequestId and
        /// StatusCode set; null body for commands that have no reply type.
        /// </summary>
        private static IProtoBuf EmptyReply(int command, int requestId, DataStatusCodeNetwork.DataStatusCodeType code)
        {
            IProtoBuf reply = ServerCommandMapUtil.DeserializeByServerCommand(command, new byte[0]);
            if (reply == null) return new RawBody(new byte[0]);
            SetHeader(reply, requestId, code);
            return reply;
        }

        /// <summary>Sets RequestId and StatusCode (whatever status message type the reply has).</summary>
        private static void SetHeader(IProtoBuf reply, int requestId, DataStatusCodeNetwork.DataStatusCodeType code)
        {
            IServerParam param = reply as IServerParam;
            if (param != null) param.RequestId = requestId;
            PropertyInfo status = reply.GetType().GetProperty("StatusCode");
            if (status == null) return;
            object value = Activator.CreateInstance(status.PropertyType);
            PropertyInfo valueProperty = status.PropertyType.GetProperty("Value");
            if (valueProperty != null && valueProperty.PropertyType == typeof(DataStatusCodeNetwork.DataStatusCodeType))
                valueProperty.SetValue(value, code);
            status.SetValue(reply, value);
        }

        private static T Reply<T>(int requestId, DataStatusCodeNetwork.DataStatusCodeType code = DataStatusCodeNetwork.DataStatusCodeType.OK) where T : IProtoBuf, new()
        {
            T reply = new T();
            SetHeader(reply, requestId, code);
            return reply;
        }

        private static DataStatusCodeNetwork Status(DataStatusCodeNetwork.DataStatusCodeType code)
        {
            return new DataStatusCodeNetwork { Value = code };
        }

        /// <summary>A body sent as it is (zone selection, ping, payment acknowledgements).</summary>
        private class RawBody : IProtoBuf
        {
            private byte[] bytes;
            public RawBody(byte[] bytes) { this.bytes = bytes; }
            public IProtoBuf ToObject(byte[] buffer) { bytes = buffer; return this; }
            public byte[] ToBytes() { return bytes; }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private static int ReadInt32(byte[] b, int o)
        {
            return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];
        }

        private static void WriteInt32(byte[] b, int o, int v)
        {
            b[o] = (byte)(v >> 24);
            b[o + 1] = (byte)(v >> 16);
            b[o + 2] = (byte)(v >> 8);
            b[o + 3] = (byte)v;
        }
    }
}
