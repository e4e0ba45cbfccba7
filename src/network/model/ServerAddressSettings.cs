using System;
using com.elroria.network.worldassignment.vos;

namespace com.elroria.network.model
{
    /// <summary>
    /// Settings that point the client at other servers than the configured ones, read from
    /// environment variables each time they are asked for:
    /// GAME_SERVER = host or host:port ([v6-address]:port for IPv6) replaces the address (and
    /// port) of the game server the client connects to, e.g. 127.0.0.1:9339;
    /// GAME_WORLD_ASSIGNMENT_URL replaces the base URL of the world assignment web service,
    /// e.g. http://127.0.0.1:8080/wa. Unset or empty, the configured values are used unchanged.
    /// </summary>
    public static class ServerAddressSettings
    {
        public const string GameServerVariable = "GAME_SERVER";
        public const string WorldAssignmentUrlVariable = "GAME_WORLD_ASSIGNMENT_URL";

        /// <summary>
        /// The server with GAME_SERVER's host and port in place of its own, or unchanged.
        /// </summary>
        public static ServerInstanceVO Apply(ServerInstanceVO server)
        {
            string value = Read(GameServerVariable);
            if (value == null) return server;

            string host = value;
            string port = null;
            if (value.StartsWith("["))
            {
                int end = value.IndexOf(']');
                if (end < 0) throw new FormatException(GameServerVariable + " has no closing ']': " + value);
                host = value.Substring(1, end - 1);
                if (end + 1 < value.Length && value[end + 1] == ':') port = value.Substring(end + 2);
            }
            else if (value.IndexOf(':') >= 0 && value.IndexOf(':') == value.LastIndexOf(':'))
            {
                host = value.Substring(0, value.IndexOf(':'));
                port = value.Substring(value.IndexOf(':') + 1);
            }

            server.Address = host;
            if (port != null)
            {
                int number;
                if (!int.TryParse(port, out number) || number <= 0 || number > 65535)
                    throw new FormatException(GameServerVariable + " has an invalid port: " + value);
                server.Port = number;
            }
            return server;
        }

        /// <summary>
        /// GAME_WORLD_ASSIGNMENT_URL if set, otherwise the configured URL.
        /// </summary>
        public static string WorldAssignmentUrl(string configuredUrl)
        {
            string value = Read(WorldAssignmentUrlVariable);
            return value != null ? value.TrimEnd('/') : configuredUrl;
        }

        private static string Read(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }
    }
}
