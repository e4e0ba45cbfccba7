using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Turns object graphs into bytes and back, for blobs in the local database and replay data
    /// sent to the server. [Serializable] types are written field by field (private fields
    /// included); other types by their public members. Values held as object or as a base type keep
    /// their real type, numbers included, so (int)dict["x"] still works after a round trip.
    /// </summary>
    public static class SerializationHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false },
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new TypedNumberConverter() }
        };

        /// <summary>
        /// Returns null for a null object.
        /// </summary>
        public static byte[] SerializeObject(object value)
        {
            if (value == null)
            {
                return null;
            }

            // typeof(object) as the declared type makes the root carry its type name, so it can be
            // read back as an interface or base type.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, typeof(object), Settings));
        }

        /// <summary>
        /// Returns default(T) for null or empty data.
        /// </summary>
        public static T Deserialize<T>(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data), Settings);
        }

        /// <summary>
        /// Like Deserialize, for value types: empty data gives the default value.
        /// </summary>
        public static T DeserializeStruct<T>(byte[] data) where T : struct
        {
            return Deserialize<T>(data);
        }

        /// <summary>
        /// JSON numbers come back as long or double when the target is object; this writes the
        /// other number types and enums as {"$type": ..., "$value": ...} so they come back as
        /// themselves.
        /// </summary>
        private class TypedNumberConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                Type type = Nullable.GetUnderlyingType(objectType) ?? objectType;
                return type.IsEnum || type == typeof(int) || type == typeof(short) || type == typeof(byte)
                    || type == typeof(sbyte) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong)
                    || type == typeof(float) || type == typeof(decimal) || type == typeof(char);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Type type = value.GetType();
                writer.WriteStartObject();
                writer.WritePropertyName("$type");
                writer.WriteValue(type.FullName + ", " + type.Assembly.GetName().Name);
                writer.WritePropertyName("$value");
                if (type.IsEnum)
                {
                    writer.WriteValue(Convert.ToInt64(value));
                }
                else if (type == typeof(char))
                {
                    writer.WriteValue(value.ToString());
                }
                else
                {
                    writer.WriteValue(value);
                }

                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }

                Type type = Nullable.GetUnderlyingType(objectType) ?? objectType;
                object raw;
                if (reader.TokenType == JsonToken.StartObject)
                {
                    raw = null;
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        string name = (string)reader.Value;
                        reader.Read();
                        if (name == "$value")
                        {
                            raw = reader.Value;
                        }
                    }
                }
                else
                {
                    raw = reader.Value;
                }

                if (type.IsEnum)
                {
                    return raw is string ? Enum.Parse(type, (string)raw) : Enum.ToObject(type, Convert.ToInt64(raw));
                }

                return type == typeof(char) ? ((string)raw)[0] : Convert.ChangeType(raw, type, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
