/*
 * Converts a lost-password request holding a single mail string between the object and protocol
 * buffer wire bytes, with the string as field 1, length-delimited UTF-8. The byte-array and stream
 * overloads all feed one of three tag loops. These stop at end of stream, at the end given by a
 * varint length prefix read first, or at a length the caller supplies. Serialize refuses to write
 * without a mail value, and SerializeToBytes and SerializeLengthDelimited both build on it, so
 * they throw in the same case.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class LostPasswordRequestMsg : IProtoBuf
    {
        public LostPasswordRequestMsg()
        {
        }

        /// <summary>
        /// Required when writing; after reading it stays null, or keeps its previous value, if the
        /// bytes carry no field 1.
        /// </summary>
        public string Mail { get; set; }

        #region ToObject
        /// <summary>
        /// Reuses this object as the target, so input with no mail field leaves the current Mail in
        /// place; the return value is this same object.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return LostPasswordRequestMsg.Deserialize(buffer , this);
        }

        #endregion

        #region Deserialize

        public static LostPasswordRequestMsg Deserialize(Stream stream)
        {
            var instance = new LostPasswordRequestMsg();
            LostPasswordRequestMsg.Deserialize(stream, instance);
            return instance;
        }

        public static LostPasswordRequestMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new LostPasswordRequestMsg();
            LostPasswordRequestMsg.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static LostPasswordRequestMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new LostPasswordRequestMsg();
            LostPasswordRequestMsg.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LostPasswordRequestMsg Deserialize(byte[] buffer)
        {
            var instance = new LostPasswordRequestMsg();
            using (var ms = new MemoryStream(buffer))
                LostPasswordRequestMsg.Deserialize(ms, instance);
            return instance;
        }

        public static LostPasswordRequestMsg Deserialize(byte[] buffer, LostPasswordRequestMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                LostPasswordRequestMsg.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Consumes everything up to the end of the stream; an empty buffer yields an instance with
        /// Mail still null rather than an error.
        /// </summary>
        public static LostPasswordRequestMsg Deserialize(Stream stream, LostPasswordRequestMsg instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                    break;
                switch (num)
                {
                    // Tag 10 is field 1 with wire type 2: a varint length, then that many UTF-8
                    // bytes.
                    case 10:
                        instance.Mail = ProtocolParser.ReadString(stream);
                        continue;
                }

                // Bytes other than 10 are parsed as a full key so that fields not handled here can
                // be skipped by their wire type; a key naming field 0 cannot come from a valid
                // encoder and aborts the read.
                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static LostPasswordRequestMsg DeserializeLengthDelimited(Stream stream, LostPasswordRequestMsg instance)
        {
            // The prefix counts message bytes only, so it is added to the position after the
            // prefix was read. Example: prefix 05 read at position 0 gives an end position of 6.
            long length = (long)ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (true)
            {
                if (stream.Position >= length)
                {
                    if (stream.Position == length)
                        break;
                    // A Position beyond the limit means a field's value crossed the declared
                    // boundary, so the prefix and the content disagree.
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 10:
                        instance.Mail = ProtocolParser.ReadString(stream);
                        continue;
                }

                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static LostPasswordRequestMsg DeserializeLength(Stream stream, int length, LostPasswordRequestMsg instance)
        {
            // The caller already knows the size, so no prefix is read; the stream must support
            // Position for both this sum and the loop checks.
            long limit = stream.Position + (long)length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                // Within a bounded read, end of stream before the limit means the data is
                // truncated.
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 10:
                        instance.Mail = ProtocolParser.ReadString(stream);
                        continue;
                }

                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        #endregion

        #region Serialize

        public byte[] ToBytes()
        {
            return LostPasswordRequestMsg.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, LostPasswordRequestMsg instance)
        {
            MemoryStream stream1 = ProtocolParser.Stack.Pop();
            // Throws before any byte is written to the stream, so the target receives nothing for
            // a request without a mail value.
            if (instance.Mail == null)
                throw new ArgumentNullException("Mail", "Required by proto specification.");
            stream.WriteByte((byte)10);
            // Example: Mail "a@b" is written as 0A 03 61 40 62, five bytes.
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Mail));
            ProtocolParser.Stack.Push(stream1);
        }

        public static byte[] SerializeToBytes(LostPasswordRequestMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                LostPasswordRequestMsg.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, LostPasswordRequestMsg instance)
        {
            // Buffered first so the varint size can precede the body; for the five-byte example
            // the prefix is 05, giving six bytes in all.
            byte[] buffer = LostPasswordRequestMsg.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #endregion

    }

}
