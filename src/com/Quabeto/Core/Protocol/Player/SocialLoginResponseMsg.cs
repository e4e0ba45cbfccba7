/*
 * Encodes and decodes a login response of two unsigned 32-bit values, a response code and a
 * remaining ban time, in the protocol buffers wire format. Serialize writes both fields
 * unconditionally as a tag byte plus a varint. The three static readers decode them back by
 * matching tag bytes 8 and 16 and skip anything else. The readers differ only in where they stop:
 * at end of stream, at a varint length prefix, or at a length the caller gives. ToObject and
 * ToBytes route IProtoBuf callers to these statics.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class SocialLoginResponseMsg : IProtoBuf
    {
        #region members
        #region private member variables

        /// <summary>
        /// Field 1, a varint. No value is reserved for unset, so 0 is both the default and a value
        /// that gets written.
        /// </summary>
        private System.UInt32 responseCode;
        /// <summary>
        /// Field 2, a varint, written unconditionally like the response code.
        /// </summary>
        private System.UInt32 remainingBanTime;
        #endregion
        public SocialLoginResponseMsg()
        {
        }
        public uint ResponseCode { get { return responseCode; } set { responseCode = value; } }
        public uint RemainingBanTime { get { return remainingBanTime; } set { remainingBanTime = value; } }
        #endregion
        /// <summary>
        /// Convert from object to a protocol buffers object
        /// Using instead of implicit convert operator to make inheritance easier
        /// </summary>
        /// <returns>The object.</returns>
        /// <param name="buffer">Buffer.</param>
        public IProtoBuf ToObject(byte[] buffer)
        {
            // Fills this instance, so a field missing from the buffer keeps its current value
            // instead of resetting to 0.
            return Deserialize(buffer, this);
        }
        public static SocialLoginResponseMsg Deserialize(Stream stream)
        {
            var instance = new SocialLoginResponseMsg();
            Deserialize(stream, instance);
            return instance;
        }
        public static SocialLoginResponseMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new SocialLoginResponseMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static SocialLoginResponseMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new SocialLoginResponseMsg();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static SocialLoginResponseMsg Deserialize(byte[] buffer)
        {
            var instance = new SocialLoginResponseMsg();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialLoginResponseMsg Deserialize(byte[] buffer, SocialLoginResponseMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialLoginResponseMsg Deserialize(Stream stream, SocialLoginResponseMsg instance)
        {
            while (true)
            {
                // Tag 8 is field 1 and tag 16 is field 2, both wire type 0 (varint). End of stream
                // between fields ends the message.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 16:
                        instance.RemainingBanTime = ProtocolParser.ReadUInt32(stream);
                        continue;
                    default:
                        // Other tags, including the known field numbers sent with another wire
                        // type, are decoded as full keys and their values are skipped.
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
        public static SocialLoginResponseMsg DeserializeLengthDelimited(Stream stream, SocialLoginResponseMsg instance)
        {
            // The varint length prefix plus the position after it gives the end offset. A prefix
            // of 0 makes an empty message and leaves both fields at their prior values.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Ending past the limit means the last value overran the declared length, which is
                // treated as corrupt input.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // A stream that ends before the limit is an error here, unlike in the unbounded
                // Deserialize.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 16:
                        instance.RemainingBanTime = ProtocolParser.ReadUInt32(stream);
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
        public static SocialLoginResponseMsg DeserializeLength(Stream stream, int length, SocialLoginResponseMsg instance)
        {
            // The length is supplied by the caller, and a length of 0 reads nothing and returns
            // the instance unchanged.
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
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 16:
                        instance.RemainingBanTime = ProtocolParser.ReadUInt32(stream);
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
        public static void Serialize(Stream stream, SocialLoginResponseMsg instance)
        {
            MemoryStream memStream = ProtocolParser.Stack.Pop();
            // Both fields are always written, so the smallest encoding is four bytes: 08 00 10 00
            // for two zeros. A code of 300 encodes as 08 AC 02, since a varint carries seven bits
            // per byte, low bits first.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.ResponseCode);
            stream.WriteByte(16);
            ProtocolParser.WriteUInt32(stream, instance.RemainingBanTime);
            ProtocolParser.Stack.Push(memStream);
        }
        public static byte[] SerializeToBytes(SocialLoginResponseMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(Stream stream, SocialLoginResponseMsg instance)
        {
            // Serializes into a buffer first so the length prefix can precede the body. For two
            // zero fields the output is 04 08 00 10 00.
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
