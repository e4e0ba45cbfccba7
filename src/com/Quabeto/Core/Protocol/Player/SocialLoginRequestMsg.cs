/*
 * Encodes and decodes a login request in the protocol buffers wire format. Its eleven fields are
 * five UTF-8 strings, one signed 64-bit value and five unsigned 32-bit values. Serialize writes
 * each field as a one-byte tag followed by a length-prefixed string or a varint. The three static
 * readers decode those tags back with the same switch and differ only in where they stop: at end
 * of stream, at a varint length prefix, or at a length the caller gives. ToObject and ToBytes
 * route IProtoBuf callers to these statics.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class SocialLoginRequestMsg : IProtoBuf
    {
        #region members
        #region private member variables

        /// <summary>
        /// Fields 1 to 5 on the wire are all length-delimited UTF-8 strings. Serialize requires the
        /// first two to be non-null and omits the other three when they are null.
        /// </summary>
        private System.String socialLoginName;
        private System.String loginKey;
        private System.String referrer;
        private System.String supportKey;
        private System.String playerName;
        /// <summary>
        /// Field 6 is sent as a varint of its bits reinterpreted as unsigned. A negative value such
        /// as -1 becomes 0xFFFFFFFFFFFFFFFF, takes ten bytes, and is cast back to the same long
        /// when read.
        /// </summary>
        private System.Int64 accountId;
        /// <summary>
        /// Fields 7 to 11 are varints that Serialize always writes, so a zero value still costs two
        /// bytes: its tag and a single 0x00.
        /// </summary>
        private System.UInt32 connectTime;
        private System.UInt32 ping;
        private System.UInt32 networkId;
        private System.UInt32 timezone;
        private System.UInt32 websiteId;
        #endregion
        public SocialLoginRequestMsg()
        {
        }
        public string SocialLoginName { get { return socialLoginName; } set { socialLoginName = value; } }
        public string LoginKey { get { return loginKey; } set { loginKey = value; } }
        public string Referrer { get { return referrer; } set { referrer = value; } }
        public string SupportKey { get { return supportKey; } set { supportKey = value; } }
        public string PlayerName { get { return playerName; } set { playerName = value; } }
        public long AccountId { get { return accountId; } set { accountId = value; } }
        public uint ConnectTime { get { return connectTime; } set { connectTime = value; } }
        public uint Ping { get { return ping; } set { ping = value; } }
        public uint NetworkId { get { return networkId; } set { networkId = value; } }
        public uint Timezone { get { return timezone; } set { timezone = value; } }
        public uint WebsiteId { get { return websiteId; } set { websiteId = value; } }
        #endregion
        /// <summary>
        /// Convert from object to a protocol buffers object
        /// Using instead of implicit convert operator to make inheritance easier
        /// </summary>
        /// <returns>The object.</returns>
        /// <param name="buffer">Buffer.</param>
        public IProtoBuf ToObject(byte[] buffer)
        {
            // Decodes into this existing object rather than a new one, so fields absent from the
            // buffer keep whatever values they already had.
            return Deserialize(buffer, this);
        }
        /// <summary>
        /// Reads until the stream reports end of data, so the stream must hold this message and
        /// nothing after it.
        /// </summary>
        public static SocialLoginRequestMsg Deserialize(Stream stream)
        {
            var instance = new SocialLoginRequestMsg();
            Deserialize(stream, instance);
            return instance;
        }
        public static SocialLoginRequestMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new SocialLoginRequestMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        /// <summary>
        /// Stops after exactly length bytes from the current position and leaves any later data in
        /// the stream unread.
        /// </summary>
        public static SocialLoginRequestMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new SocialLoginRequestMsg();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static SocialLoginRequestMsg Deserialize(byte[] buffer)
        {
            var instance = new SocialLoginRequestMsg();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialLoginRequestMsg Deserialize(byte[] buffer, SocialLoginRequestMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialLoginRequestMsg Deserialize(Stream stream, SocialLoginRequestMsg instance)
        {
            while (true)
            {
                // Each key byte is the field number shifted left three bits, combined with the
                // wire type. For example, 10 is field 1 with type 2 (length-delimited) and 48 is
                // field 6 with type 0 (varint). Field numbers up to 15 fit in one key byte, so all
                // eleven fields can be matched directly on the byte.
                int keyByte = stream.ReadByte();
                // End of stream between fields is the normal way out of this loop. An empty stream
                // yields an instance with no fields set.
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 10:
                        // A repeated tag overwrites the earlier value, so the last occurrence of a
                        // field wins.
                        instance.SocialLoginName = ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LoginKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Referrer = ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.SupportKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.PlayerName = ProtocolParser.ReadString(stream);
                        continue;
                    case 48:
                        instance.AccountId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.ConnectTime = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 64:
                        instance.Ping = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 72:
                        instance.NetworkId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 80:
                        instance.Timezone = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 88:
                        instance.WebsiteId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    default:
                        // Any other tag is an unknown field or a known field number sent with
                        // another wire type. Its key is decoded starting from the byte already
                        // read, and its value is skipped, so data with extra fields still decodes.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint fieldId = key.Field;
                        // A field number of 0 is never valid in the wire format, so it signals
                        // corrupt or misaligned input.
                        if (fieldId == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        public static SocialLoginRequestMsg DeserializeLengthDelimited(Stream stream, SocialLoginRequestMsg instance)
        {
            // The message is preceded by its byte length as a varint, and adding the position
            // after that prefix gives the absolute end. Example: a prefix of 0x05 read at position
            // 0 leaves the position at 1, so the limit is 6. The stream must support Position.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on the limit ends the message. A field whose value ran across
                // the limit leaves the position past it, which is reported as an error rather than
                // consuming bytes of whatever follows.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Unlike the unbounded reader, running out of data before the declared length is
                // reached is an error here.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.SocialLoginName = ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LoginKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Referrer = ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.SupportKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.PlayerName = ProtocolParser.ReadString(stream);
                        continue;
                    case 48:
                        instance.AccountId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.ConnectTime = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 64:
                        instance.Ping = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 72:
                        instance.NetworkId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 80:
                        instance.Timezone = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 88:
                        instance.WebsiteId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint fieldId = key.Field;
                        if (fieldId == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        public static SocialLoginRequestMsg DeserializeLength(Stream stream, int length, SocialLoginRequestMsg instance)
        {
            // Uses the same bounds check as the length-delimited reader, but the caller supplies
            // the length instead of it being read from the stream. Example: position 10 and length
            // 20 give a limit of 30.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.SocialLoginName = ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.LoginKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 26:
                        instance.Referrer = ProtocolParser.ReadString(stream);
                        continue;
                    case 34:
                        instance.SupportKey = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.PlayerName = ProtocolParser.ReadString(stream);
                        continue;
                    case 48:
                        instance.AccountId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 56:
                        instance.ConnectTime = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 64:
                        instance.Ping = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 72:
                        instance.NetworkId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 80:
                        instance.Timezone = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 88:
                        instance.WebsiteId = ProtocolParser.ReadUInt32(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint fieldId = key.Field;
                        if (fieldId == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        #region IProtoBuf interface
        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }
        #endregion
        public static void Serialize(Stream stream, SocialLoginRequestMsg instance)
        {
            MemoryStream memStream = ProtocolParser.Stack.Pop();
            // The two required strings throw when null. LoginKey is checked only after
            // SocialLoginName has been written, so a null LoginKey leaves field 1 already on the
            // stream when the exception is thrown.
            if (instance.SocialLoginName == null)
                throw new ArgumentNullException("SocialLoginName", "Required by proto specification.");
            stream.WriteByte(10);
            // A string goes out as the tag, then the UTF-8 byte count as a varint, then the bytes.
            // An empty string is still written as tag plus a zero length, unlike the null case,
            // which writes nothing.
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SocialLoginName));
            if (instance.LoginKey == null)
                throw new ArgumentNullException("LoginKey", "Required by proto specification.");
            stream.WriteByte(18);
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.LoginKey));
            // An optional string is skipped entirely when null, so a reader decoding into a new
            // instance leaves it null.
            if (instance.Referrer != null)
            {
                stream.WriteByte(26);
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Referrer));
            }
            if (instance.SupportKey != null)
            {
                stream.WriteByte(34);
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SupportKey));
            }
            if (instance.PlayerName != null)
            {
                stream.WriteByte(42);
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerName));
            }
            // Numeric fields have no presence check and are written even when zero.
            stream.WriteByte(48);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.AccountId);
            stream.WriteByte(56);
            ProtocolParser.WriteUInt32(stream, instance.ConnectTime);
            stream.WriteByte(64);
            ProtocolParser.WriteUInt32(stream, instance.Ping);
            stream.WriteByte(72);
            ProtocolParser.WriteUInt32(stream, instance.NetworkId);
            stream.WriteByte(80);
            ProtocolParser.WriteUInt32(stream, instance.Timezone);
            stream.WriteByte(88);
            ProtocolParser.WriteUInt32(stream, instance.WebsiteId);
            ProtocolParser.Stack.Push(memStream);
        }
        public static byte[] SerializeToBytes(SocialLoginRequestMsg instance)
        {
            // Serializes into a fresh memory buffer and returns a copy of exactly the bytes
            // written.
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(Stream stream, SocialLoginRequestMsg instance)
        {
            // The body is serialized first so its length is known before the varint length prefix
            // is written, and DeserializeLengthDelimited reads this prefix back. Example: a 7-byte
            // body is written as 0x07 followed by the 7 bytes.
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
