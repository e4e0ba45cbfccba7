/*
 * Sends JSON bodies as HTTP/1.1 POST requests over a raw TCP socket, wrapped in TLS when the URI
 * scheme is https. Send opens the connection through Open on first use or after the socket drops.
 * It then writes the request line, the shared header dictionary and the body through one
 * BinaryWriter, and reports the outcome as a status rather than throwing. Any failure in Open or
 * during writing ends in Close, which clears the client and stream so the next Send reconnects;
 * Send reads no response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Logging;
using System.Net.Sockets;
using System.IO;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Core.HTTP
{
    public class Connection
    {
        private const String protocol = "HTTP/1.1";
        private static ICoreLogger _logger = CoreLoggerFactory.GetLogger<Connection>();
        public static readonly String UnityVersion = "5";
        public static readonly String OperatingSystem = SystemInfo.operatingSystem;

        public static readonly byte[] EOL = { (byte)'\r', (byte)'\n' };

        private TcpClient client;
        private Stream ostream;
        private BinaryWriter writer;

        private Uri uri;
        /// <summary>
        /// Kept across requests; only Content-Length is rewritten on each Send, so a value from the
        /// previous request never leaks into the next.
        /// </summary>
        private Dictionary<string, string> headers;

        public Connection(string uri)
        {
            _logger.Debug("Create: " + uri);
            this.uri = new Uri(uri);
            headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            headers["User-Agent"] = "UnityWeb/1.0 (Unity " + UnityVersion + "; " + OperatingSystem + ")";
            headers["Connection"] = "keep-alive"; // allows sockets reuse
            headers["Host"] = this.uri.Host;
        }

        public SendStatus Send(string json)
        {
            // A null client means never opened or closed by Close; a disconnected one is rebuilt
            // from scratch by Open.
            if (client == null || !client.Connected)
            {
                if (Open() != NetStatus.OK)
                {	// could not open connection
                    Close();
                    return SendStatus.NET_ERROR;
                }
            }

            _logger.Debug("Send, encrypted: " + IsEncrypted);
            try
            {
                writer.Write(Encoding.ASCII.GetBytes("POST " + uri.PathAndQuery + " HTTP/1.1"));
                writer.Write(EOL);
                // Content-Length counts UTF-8 bytes, not characters: "héllo" is 5 characters but 6
                // bytes, so the header reads 6. A null json throws here and is reported as
                // IO_ERROR.
                byte[] body = Encoding.UTF8.GetBytes(json);
                if (body != null && body.Length > 0)
                    headers["Content-Length"] = body.Length.ToString();
                else
                    headers["Content-Length"] = "0";
                foreach (string header in headers.Keys)
                {
                    writer.Write(Encoding.ASCII.GetBytes(header));
                    // BinaryWriter encodes the char with its encoding, giving the single byte for
                    // ':' with no space before the value.
                    writer.Write(':');
                    writer.Write(Encoding.ASCII.GetBytes(headers[header]));
                    writer.Write(EOL);
                }
                writer.Write(EOL);	// separator before data
                if (body != null && body.Length > 0)
                    writer.Write(body);
            }
            catch (Exception e)
            {
                _logger.Warn("Connection exception, aborting request:");
                _logger.Warn(e);
                Close();
                return SendStatus.IO_ERROR;
            }
            return SendStatus.OK;
        }

        public bool IsEncrypted { get { return ostream is SslStream && (ostream as SslStream).IsEncrypted; } }

        NetStatus Open()
        {
            _logger.Debug("Connection::Open");
            try
            {
                client = new TcpClient();
                // For https without an explicit port, Uri supplies 443; for http, 80.
                client.Connect(uri.Host, uri.Port);

                ostream = client.GetStream();
                if (uri.Scheme.ToLower() == "https")
                {
                    SslStream sslstream = new SslStream(ostream, false, ValidateServerCertificate);
                    try
                    {
                        // The host name is checked against the certificate. On failure Open
                        // returns ENC_ERROR with the TCP client still set, and Send's Close call
                        // releases it.
                        sslstream.AuthenticateAsClient(uri.Host);
                        ostream = sslstream;
                    }
                    catch (Exception exception)
                    {
                        _logger.Error("Exception: " + exception.Message);
                        return NetStatus.ENC_ERROR;
                    }
                }
                // Wraps whichever stream ended up in ostream, so for https every write is
                // encrypted.
                writer = new BinaryWriter(ostream);
            }
            catch (Exception e)
            {
                _logger.Debug("Oh no: " + e.StackTrace);
                return NetStatus.ERROR;
            }
            return NetStatus.OK;
        }

        public void Close()
        {
            _logger.Debug("Connection::Close");
            try
            {
                if (client != null)
                {
                    client.Close();
                    // Nulling the fields makes the next Send call Open again instead of writing to
                    // a closed stream.
                    client = null;
                }

                if (ostream != null)
                {
                    ostream.Close();
                    ostream = null;
                }
            }
            catch (Exception e)
            {
                _logger.Debug("Oh no: " + e.StackTrace);
            }
        }

        static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            _logger.Warn("SSL Cert Error: " + sslPolicyErrors.ToString());
            // Logs the policy result on every call and accepts the certificate only when there are
            // no policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }

}
