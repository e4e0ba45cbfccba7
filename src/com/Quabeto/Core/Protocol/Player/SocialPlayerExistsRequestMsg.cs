/*
 * Encodes and decodes a request carrying two strings, a social login name and a social login key,
 * in the protocol buffers wire format. Both are required: Serialize throws if either is null and
 * otherwise writes each as a tag, a UTF-8 length and the bytes. The static readers match tags 10
 * and 18 and skip any other field, stopping at end of stream, at a varint length prefix, or at a
 * length the caller gives. The readers do not check that both fields arrived, so a decoded
 * instance may still hold null strings.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class SocialPlayerExistsRequestMsg : IProtoBuf
    {
        #region members
        #region private member variables

        /// <summary>
        /// Field 1, a length-delimited UTF-8 string, required when serializing.
        /// </summary>
        private System.String socialLoginName;
        /// <summary>
        /// Field 2, a length-delimited UTF-8 string, also required when serializing.
        /// </summary>
        private System.String socialLoginKey;
        #endregion
        public SocialPlayerExistsRequestMsg()
        {
        }
        public string SocialLoginName { get { return socialLoginName; } set { socialLoginName = value; } }
        public string SocialLoginKey { get { return socialLoginKey; } set { socialLoginKey = value; } }
        #endregion
        /// <summary>
        /// Convert from object to a protocol buffers object
        /// Using instead of implicit convert operator to make inheritance easier
        /// </summary>
        /// <returns>The object.</returns>
        /// <param name="buffer">Buffer.</param>
        public IProtoBuf ToObject(byte[] buffer)
        {
            // Reuses this instance, so a string absent from the buffer keeps its previous value.
            return Deserialize(buffer, this);
        }
        public static SocialPlayerExistsRequestMsg Deserialize(Stream stream)
        {
            var instance = new SocialPlayerExistsRequestMsg();
            Deserialize(stream, instance);
            return instance;
        }
        public static SocialPlayerExistsRequestMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new SocialPlayerExistsRequestMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static SocialPlayerExistsRequestMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new SocialPlayerExistsRequestMsg();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static SocialPlayerExistsRequestMsg Deserialize(byte[] buffer)
        {
            var instance = new SocialPlayerExistsRequestMsg();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialPlayerExistsRequestMsg Deserialize(byte[] buffer, SocialPlayerExistsRequestMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static SocialPlayerExistsRequestMsg Deserialize(Stream stream, SocialPlayerExistsRequestMsg instance)
        {
            while (true)
            {
                // Tags 10 and 18 are fields 1 and 2 with wire type 2. Reaching end of stream
                // between fields is the normal end, so an empty buffer decoded into a new instance
                // yields both strings null.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 10:
                        instance.SocialLoginName = ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.SocialLoginKey = ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        // An unknown field is skipped after its full key is decoded from the byte
                        // already read. A field number of 0 marks corrupt input and throws.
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
        public static SocialPlayerExistsRequestMsg DeserializeLengthDelimited(Stream stream, SocialPlayerExistsRequestMsg instance)
        {
            // The end offset is the varint prefix plus the position after it. For example, a
            // prefix of 0x0A read at position 3 leaves the position at 4, giving a limit of 14.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // A value that overruns the declared length leaves the position past the limit and
                // is rejected.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Data running out before the limit is an error in the bounded readers, unlike in
                // the unbounded Deserialize.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 10:
                        instance.SocialLoginName = ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        instance.SocialLoginKey = ProtocolParser.ReadString(stream);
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
        public static SocialPlayerExistsRequestMsg DeserializeLength(Stream stream, int length, SocialPlayerExistsRequestMsg instance)
        {
            // Bounds the read to length bytes from the current position and leaves anything after
            // them in the stream.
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
                        instance.SocialLoginKey = ProtocolParser.ReadString(stream);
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
        public static void Serialize(Stream stream, SocialPlayerExistsRequestMsg instance)
        {
            MemoryStream memStream = ProtocolParser.Stack.Pop();
            // The name is checked before anything is written. A null key is found only after field
            // 1 is on the stream, so that exception leaves a partial message behind.
            if (instance.SocialLoginName == null)
                throw new ArgumentNullException("SocialLoginName", "Required by proto specification.");
            stream.WriteByte(10);
            // Example: the name "ab" is written as 0A 02 61 62, that is, the tag, the UTF-8 byte
            // count, then the bytes. Multibyte characters make the count larger than the character
            // count.
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SocialLoginName));
            if (instance.SocialLoginKey == null)
                throw new ArgumentNullException("SocialLoginKey", "Required by proto specification.");
            stream.WriteByte(18);
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SocialLoginKey));
            ProtocolParser.Stack.Push(memStream);
        }
        public static byte[] SerializeToBytes(SocialPlayerExistsRequestMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        public static void SerializeLengthDelimited(Stream stream, SocialPlayerExistsRequestMsg instance)
        {
            // Produces the length-prefixed form that DeserializeLengthDelimited reads back: the
            // varint byte count of the body, then the body itself.
            byte[] bytes = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
