/*
 * Converts a login reply between the object and protocol buffer wire bytes: an integer error code
 * as field 1 (varint) and an optional result string as field 2 (length-delimited UTF-8). Every
 * reading entry point creates or takes an instance, wraps byte arrays in a MemoryStream, and ends
 * in one of three tag-matching loops. The loops differ only in where they stop: at end of stream,
 * after a varint length prefix is used up, or at a length the caller gives. Writing runs the other
 * way: Serialize emits the tags, SerializeToBytes captures them into an array, and
 * SerializeLengthDelimited puts the array's size in front.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Player
{
    [Serializable]
    public class LoginResponseMsg : IProtoBuf
    {
        public LoginResponseMsg()
        {
        }

        #region ToObject
        /// <summary>
        /// Fills this same object from the buffer and returns it, so properties absent from the
        /// buffer keep whatever values they had before the call.
        /// </summary>
        public IProtoBuf ToObject(byte[] buffer)
        {
            return LoginResponseMsg.Deserialize(buffer, this);
        }

        #endregion

        /// <summary>
        /// Sent as a varint of its 64-bit two's complement form; a negative code such as -1 becomes
        /// 0xFFFFFFFFFFFFFFFF, ten bytes on the wire, and the (int) cast on reading truncates it
        /// back to -1.
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// Written only when non-null; a fresh instance keeps it null after reading if field 2
        /// never appears.
        /// </summary>
        public string LoginResult { get; set; }

        #region Deserialize

        public static LoginResponseMsg Deserialize(Stream stream)
        {
            var instance = new LoginResponseMsg();
            LoginResponseMsg.Deserialize(stream, instance);
            return instance;
        }

        public static LoginResponseMsg DeserializeLengthDelimited(Stream stream)
        {
            var instance = new LoginResponseMsg();
            LoginResponseMsg.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static LoginResponseMsg DeserializeLength(Stream stream, int length)
        {
            var instance = new LoginResponseMsg();
            LoginResponseMsg.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static LoginResponseMsg Deserialize(byte[] buffer)
        {
            var instance = new LoginResponseMsg();
            using (var ms = new MemoryStream(buffer))
                LoginResponseMsg.Deserialize(ms, instance);
            return instance;
        }

        public static LoginResponseMsg Deserialize(byte[] buffer, LoginResponseMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
                LoginResponseMsg.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads tag bytes until ReadByte reports end of stream, so the stream must hold this one
        /// message and nothing after it. A repeated field overwrites the earlier value, so the last
        /// occurrence wins.
        /// </summary>
        public static LoginResponseMsg Deserialize(Stream stream, LoginResponseMsg instance)
        {
            while (true)
            {
                int num = stream.ReadByte();
                if (num == -1)
                    break;
                switch (num)
                {
                    // Tag 8 is field 1 with wire type 0 (varint); tag 18 below is field 2 with
                    // wire type 2 (length-prefixed).
                    case 8:
                        instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.LoginResult = ProtocolParser.ReadString(stream);
                        continue;
                }

                // Any other byte starts a key for a field this class does not handle; it is
                // decoded and its value skipped, so extra fields do not stop the parse. Field
                // number 0 is never valid in the format and signals a corrupt or misaligned
                // stream.
                Key key = ProtocolParser.ReadKey((byte)num, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count in front of the message and turns it into an absolute end
        /// position, so the stream must support Position. Example: prefix 06 read at position 0
        /// leaves Position at 1, so the loop stops at 7.
        /// </summary>
        public static LoginResponseMsg DeserializeLengthDelimited(Stream stream, LoginResponseMsg instance)
        {
            long length = (long)ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (true)
            {
                if (stream.Position >= length)
                {
                    // Landing exactly on the limit ends the message; a value that ran past it
                    // means the length and the content disagree, so this throws.
                    if (stream.Position == length)
                        break;
                    throw new ProtocolBufferException("Read past max limit");
                }
                int num = stream.ReadByte();
                // Unlike the unbounded reader, running out of bytes before the limit is an error,
                // since the prefix promised more.
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.LoginResult = ProtocolParser.ReadString(stream);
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

        public static LoginResponseMsg DeserializeLength(Stream stream, int length, LoginResponseMsg instance)
        {
            // Same bounded loop as DeserializeLengthDelimited, but the byte count comes from the
            // caller instead of the stream; a length of 0 returns the instance untouched.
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
                if (num == -1)
                    throw new EndOfStreamException();
                switch (num)
                {
                    case 8:
                        instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.LoginResult = ProtocolParser.ReadString(stream);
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
            return LoginResponseMsg.SerializeToBytes(this);
        }

        public static void Serialize(Stream stream, LoginResponseMsg instance)
        {
            MemoryStream stream1 = ProtocolParser.Stack.Pop();
            // ErrorCode is always written, even when 0, so the output is at least two bytes.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.ErrorCode);
            if (instance.LoginResult != null)
            {
                stream.WriteByte(18);
                // The string goes out as a varint byte count followed by its UTF-8 bytes. Example:
                // ErrorCode 0 and LoginResult "ok" give 08 00 12 02 6F 6B.
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.LoginResult));
            }
            ProtocolParser.Stack.Push(stream1);
        }

        public static byte[] SerializeToBytes(LoginResponseMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                LoginResponseMsg.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, LoginResponseMsg instance)
        {
            // The body is serialized to an array first because its length must be known before the
            // prefix; for the six-byte example above the prefix is the single byte 06.
            byte[] buffer = LoginResponseMsg.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #endregion

    }

}
