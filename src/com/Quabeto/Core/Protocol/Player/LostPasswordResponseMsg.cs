/*
 * Converts a lost-password reply carrying one unsigned response code between the object and
 * protocol buffer wire bytes, with the code as field 1, a varint. Readers either wrap a byte array
 * in a MemoryStream or take a stream directly. They then match tag bytes until the stream ends,
 * until a varint length prefix is used up, or until a length the caller gives is reached. Writers
 * always emit the code, and the length-delimited writer buffers the encoded body first to learn
 * its size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class LostPasswordResponseMsg : IProtoBuf
    {
        public LostPasswordResponseMsg()
        {
        }

        #region ToObject
        /// <summary>
        /// Decodes into this existing object and returns it; if the buffer lacks field 1,
        /// ResponseCode keeps its earlier value.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return LostPasswordResponseMsg.Deserialize(buffer, this);
        }

        #endregion

        /// <summary>
        /// Always written, including 0; on a fresh instance a message lacking field 1 also reads as
        /// 0.
        /// </summary>
        public uint ResponseCode { get; set; }

        #region Deserialize

        public static LostPasswordResponseMsg Deserialize(Stream stream)
        {
            var instance = new LostPasswordResponseMsg();
            LostPasswordResponseMsg.Deserialize(stream, instance);
            return instance;
        }

        public static LostPasswordResponseMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new LostPasswordResponseMsg();
            LostPasswordResponseMsg.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static LostPasswordResponseMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new LostPasswordResponseMsg();
            LostPasswordResponseMsg.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LostPasswordResponseMsg Deserialize(byte[] buffer)
        {
            var instance = new LostPasswordResponseMsg();
            using (var ms = new MemoryStream(buffer))
                LostPasswordResponseMsg.Deserialize(ms, instance);
            return instance;
        }

        public static LostPasswordResponseMsg Deserialize(byte[] buffer, LostPasswordResponseMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                LostPasswordResponseMsg.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// No length bound: reading stops only when ReadByte returns -1, so any bytes after this
        /// message would be parsed as fields of it.
        /// </summary>
        public static LostPasswordResponseMsg Deserialize(Stream stream, LostPasswordResponseMsg instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                    break;
                switch (num)
                {
                    // Tag 8 means field 1 as a varint. If it repeats, the later value replaces the
                    // earlier one.
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
                        continue;
                }

                // Other tags are decoded as keys and their values skipped by wire type; field 0 is
                // rejected because valid encoders never produce it.
                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static LostPasswordResponseMsg DeserializeLengthDelimited(Stream stream, LostPasswordResponseMsg instance)
        {
            // Reads the varint size, then adds the current Position to get the absolute end; the
            // loop compares against that, so the stream must report Position.
            long length = (long)ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (true)
            {
                if (stream.Position >= length)
                {
                    // Only an exact stop at the end is accepted; overshooting means a value
                    // crossed the boundary.
                    if (stream.Position == length)
                        break;
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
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

        public static LostPasswordResponseMsg DeserializeLength(Stream stream, int length, LostPasswordResponseMsg instance)
        {
            // The end is computed from the caller's length; with length 0 the loop exits at once
            // and nothing is read.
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
                // Running dry before the end position is treated as truncated input.
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.ResponseCode = ProtocolParser.ReadUInt32(stream);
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
            return LostPasswordResponseMsg.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, LostPasswordResponseMsg instance)
        {
            MemoryStream stream1 = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Example: ResponseCode 300 is written as varint AC 02 after the tag, giving 08 AC 02.
            ProtocolParser.WriteUInt32(stream, instance.ResponseCode);
            ProtocolParser.Stack.Push(stream1);
        }

        public static byte[] SerializeToBytes(LostPasswordResponseMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                LostPasswordResponseMsg.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, LostPasswordResponseMsg instance)
        {
            // The body goes to an array first so that its size can be written as the varint
            // prefix; the 300 example produces 03 08 AC 02.
            byte[] buffer = LostPasswordResponseMsg.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #endregion

    }

}
