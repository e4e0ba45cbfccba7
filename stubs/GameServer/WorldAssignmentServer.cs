// Stand-in for the world assignment web service: a minimal HTTP server on 127.0.0.1 answering
// the URLs WorldAssignmentWebServiceURLComposer builds (<base>/worldAssignment/<game>/<version>/
// <network>/<language>/<timezone>, <base>/zoneInfo/<game>/<version>/<network>/<zone id>) with a
// JSON list of one server instance: this machine's game server (PELSALIAWebServiceResponseParser
// reads it).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Stubs.GameServer
{
    public class WorldAssignmentServer : IDisposable
    {
        private TcpListener listener;

        /// <param name="gamePort">The port of the game server the one instance names.</param>
        public WorldAssignmentServer(int gamePort, string gameHost = "127.0.0.1")
        {
            GamePort = gamePort;
            GameHost = gameHost;
            Zone = "local";
            ZoneId = 1;
        }

        public int GamePort { get; set; }
        public string GameHost { get; set; }
        public string Zone { get; set; }
        public int ZoneId { get; set; }

        /// <summary>The port listened on (after Start).</summary>
        public int Port { get; private set; }

        /// <summary>The base URL to configure (GAME_WORLD_ASSIGNMENT_URL), without a trailing '/'.</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>Number of requests answered (for tests).</summary>
        public int RequestCount { get { return requestCount; } }
        private int requestCount;

        public void Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            TcpListener l = listener;
            new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "WorldAssignment" }.Start();
        }

        public void Stop()
        {
            TcpListener l = listener;
            listener = null;
            if (l != null) l.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
                    string[] parts = (requestLine ?? "").Split(' ');
                    int status;
                    string body = Answer(parts.Length > 1 ? parts[0] : "", parts.Length > 1 ? parts[1] : "", out status);
                    byte[] content = Encoding.UTF8.GetBytes(body);
                    string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 405 ? " Method Not Allowed" : " Not Found") + "\r\n"
                        + "Content-Type: application/json; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(content, 0, content.Length);
                    Interlocked.Increment(ref requestCount);
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// The server list for a worldAssignment request (any language and timezone), or for a
        /// zoneInfo request naming this zone id; 404 for other paths or zones.
        /// </summary>
        private string Answer(string method, string path, out int status)
        {
            if (method != "GET")
            {
                status = 405;
                return "{\"error\":\"only GET\"}";
            }
            string[] segments = path.Split('?')[0].Trim('/').Split('/');
            int at = Array.FindIndex(segments, s => s == "worldAssignment" || s == "zoneInfo");
            bool ok = at >= 0 && (segments[at] == "worldAssignment" ? segments.Length - at >= 6
                : segments.Length - at == 5 && segments[at + 4] == ZoneId.ToString());
            if (!ok)
            {
                status = 404;
                return "{\"error\":\"unknown service or zone\"}";
            }
            status = 200;
            return JsonConvert.SerializeObject(new object[]
            {
                new { zid = ZoneId, zone_name = Zone, name = "Local " + Zone, address = GameHost, port = GamePort, instance = 1 }
            });
        }
    }
}
