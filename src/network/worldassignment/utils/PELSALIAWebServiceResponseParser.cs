using System.Collections.Generic;
using com.elroria.network.worldassignment.vos;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.elroria.network.worldassignment.utils
{
    /// <summary>
    /// Reads the server list a world assignment web service returns: a JSON array of server
    /// objects, an object holding such an array (the first array-valued property), or a single
    /// server object. Keys are matched ignoring case and '_': zid or zoneId, zone or zoneName,
    /// name, address (or host, ip), port, instance, instanceCountId, instanceLocaId.
    /// Servers without a zone id cannot be connected to and are left out.
    /// </summary>
    public class PELSALIAWebServiceResponseParser
    {
        /// <summary>
        /// The servers in the text, or null when it is not such JSON.
        /// </summary>
        public List<ServerInstanceVO> ParseServerNetworkConfiguration(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            JToken root;
            try
            {
                root = JToken.Parse(text);
            }
            catch (JsonException)
            {
                return null;
            }

            JArray entries = root as JArray;
            if (entries == null && root is JObject)
            {
                foreach (JProperty property in ((JObject)root).Properties())
                {
                    if (property.Value is JArray)
                    {
                        entries = (JArray)property.Value;
                        break;
                    }
                }
                if (entries == null) entries = new JArray(root);
            }
            if (entries == null) return null;

            List<ServerInstanceVO> servers = new List<ServerInstanceVO>();
            foreach (JToken entry in entries)
            {
                JObject fields = entry as JObject;
                if (fields == null) return null;
                ServerInstanceVO server;
                if (!TryRead(fields, out server)) return null;
                if (server.IsInitialized) servers.Add(server);
            }
            return servers;
        }

        private static bool TryRead(JObject fields, out ServerInstanceVO server)
        {
            server = new ServerInstanceVO();
            try
            {
                foreach (JProperty property in fields.Properties())
                {
                    JToken value = property.Value;
                    if (value.Type == JTokenType.Null) continue;
                    switch (property.Name.Replace("_", "").ToLowerInvariant())
                    {
                        case "zid": case "zoneid": server.ZoneId = value.Value<int>(); break;
                        case "zone": case "zonename": server.Zone = value.Value<string>(); break;
                        case "name": server.Name = value.Value<string>(); break;
                        case "address": case "host": case "ip": server.Address = value.Value<string>(); break;
                        case "port": server.Port = value.Value<int>(); break;
                        case "instance": server.Instance = value.Value<int>(); break;
                        case "instancecountid": server.InstanceCountId = value.Value<int>(); break;
                        case "instancelocaid": server.InstanceLocaId = value.Value<string>(); break;
                    }
                }
            }
            catch (System.FormatException)
            {
                return false;
            }
            catch (System.InvalidCastException)
            {
                return false;
            }
            catch (System.OverflowException)
            {
                return false;
            }
            return true;
        }
    }
}
