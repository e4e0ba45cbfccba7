// Stand-in for the SilentOrbit ProtocolBuffers runtime: the wire-format helpers that the generated
// protobuf message classes call (varints, zigzag, fixed32/64, length-delimited bytes, keys).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
    /// <summary>A message that can turn itself into bytes and be filled from bytes.</summary>
    public interface IProtoBuf
    {
        IProtoBuf ToObject(byte[] buffer);
        byte[] ToBytes();
    }

    /// <summary>Protobuf wire types (low three bits of a field key).</summary>
    public enum Wire
    {
        Varint = 0,
        Fixed64 = 1,
        LengthDelimited = 2,
        Start = 3,
        End = 4,
        Fixed32 = 5
    }

    /// <summary>A decoded field key: field number plus wire type.</summary>
    public class Key
    {
        public uint Field { get; set; }
        public Wire WireType { get; set; }

        public Key(uint field, Wire wireType)
        {
            Field = field;
            WireType = wireType;
        }

        public override string ToString()
        {
            return "[Key: " + Field + ", " + WireType + "]";
        }
    }

    public class ProtocolBufferException : Exception
    {
        public ProtocolBufferException(string message) : base(message)
        {
        }
    }

    /// <summary>A pool of scratch MemoryStreams used while serializing nested messages.</summary>
    public interface MemoryStreamStack : IDisposable
    {
        MemoryStream Pop();
        void Push(MemoryStream stream);
    }

    /// <summary>Pool guarded by a lock; pushed streams are emptied for reuse.</summary>
    public class ThreadSafeStack : MemoryStreamStack
    {
        private readonly Stack<MemoryStream> stack = new Stack<MemoryStream>();

        public MemoryStream Pop()
        {
            lock (stack)
                return stack.Count == 0 ? new MemoryStream() : stack.Pop();
        }

        public void Push(MemoryStream stream)
        {
            if (stream == null)
                return;
            stream.SetLength(0);
            lock (stack)
                stack.Push(stream);
        }

        public void Dispose()
        {
            lock (stack)
            {
                while (stack.Count > 0)
                    stack.Pop().Dispose();
            }
        }
    }

    /// <summary>No pooling: every Pop allocates, every Push discards.</summary>
    public class AllocationStack : MemoryStreamStack
    {
        public MemoryStream Pop()
        {
            return new MemoryStream();
        }

        public void Push(MemoryStream stream)
        {
        }

        public void Dispose()
        {
        }
    }

    public static class ProtocolParser
    {
        public static MemoryStreamStack Stack = new ThreadSafeStack();

        // ---- keys ----

        public static Key ReadKey(Stream stream)
        {
            uint n = ReadUInt32(stream);
            return new Key(n >> 3, (Wire)(n & 7));
        }

        /// <summary>Decodes a key whose first byte has already been read from the stream.</summary>
        public static Key ReadKey(byte firstByte, Stream stream)
        {
            if (firstByte < 0x80)
                return new Key((uint)(firstByte >> 3), (Wire)(firstByte & 7));
            uint rest = ReadUInt32(stream);
            uint n = (rest << 7) | (uint)(firstByte & 0x7F);
            return new Key(n >> 3, (Wire)(n & 7));
        }

        public static void WriteKey(Stream stream, Key key)
        {
            WriteUInt32(stream, (key.Field << 3) | ((uint)key.WireType & 7));
        }

        /// <summary>Skips the value belonging to a key that the reader does not know.</summary>
        public static void SkipKey(Stream stream, Key key)
        {
            switch (key.WireType)
            {
                case Wire.Varint:
                    ReadSkipVarInt(stream);
                    return;
                case Wire.Fixed64:
                    SkipExactly(stream, 8);
                    return;
                case Wire.LengthDelimited:
                    SkipExactly(stream, ReadUInt32(stream));
                    return;
                case Wire.Fixed32:
                    SkipExactly(stream, 4);
                    return;
                case Wire.Start:
                    // Deprecated group: skip nested fields until the matching end-group key.
                    while (true)
                    {
                        Key inner = ReadKey(stream);
                        if (inner.WireType == Wire.End)
                        {
                            if (inner.Field != key.Field)
                                throw new ProtocolBufferException("Group end field " + inner.Field + " does not match start " + key.Field);
                            return;
                        }
                        SkipKey(stream, inner);
                    }
                case Wire.End:
                    throw new ProtocolBufferException("Unexpected end-group key for field " + key.Field);
                default:
                    throw new ProtocolBufferException("Unknown wire type: " + key.WireType);
            }
        }

        private static void SkipExactly(Stream stream, long count)
        {
            if (stream.CanSeek)
            {
                if (stream.Position + count > stream.Length)
                    throw new EndOfStreamException();
                stream.Seek(count, SeekOrigin.Current);
                return;
            }
            byte[] buffer = new byte[Math.Min(count, 4096)];
            while (count > 0)
            {
                int read = stream.Read(buffer, 0, (int)Math.Min(count, buffer.Length));
                if (read <= 0)
                    throw new EndOfStreamException();
                count -= read;
            }
        }

        /// <summary>Reads past one varint without decoding it.</summary>
        public static void ReadSkipVarInt(Stream stream)
        {
            for (int i = 0; i < 10; i++)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                if ((b & 0x80) == 0)
                    return;
            }
            throw new ProtocolBufferException("Varint longer than 10 bytes");
        }

        // ---- varints ----

        public static ulong ReadUInt64(Stream stream)
        {
            ulong value = 0;
            for (int shift = 0; shift < 70; shift += 7)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                value |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return value;
            }
            throw new ProtocolBufferException("Varint longer than 10 bytes");
        }

        /// <summary>
        /// Reads a varint into 32 bits. Longer encodings (a negative int32 sent as 10 bytes) are
        /// accepted and truncated to their low 32 bits, as the protobuf spec requires.
        /// </summary>
        public static uint ReadUInt32(Stream stream)
        {
            // Longer varints are cut to their low 32 bits here, as the summary says. SilentOrbit's
            // ReadUInt32 reads at most five bytes and throws a ProtocolBufferException for a value
            // that does not fit in 32 bits.
            return (uint)ReadUInt64(stream);
        }

        public static void WriteUInt64(Stream stream, ulong value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        public static void WriteUInt32(Stream stream, uint value)
        {
            WriteUInt64(stream, value);
        }

        public static bool ReadBool(Stream stream)
        {
            // Any non-zero varint counts as true in this stub. SilentOrbit's ReadBool reads a
            // single byte and throws a ProtocolBufferException for anything other than 0 or 1.
            return ReadUInt64(stream) != 0;
        }

        public static void WriteBool(Stream stream, bool value)
        {
            stream.WriteByte(value ? (byte)1 : (byte)0);
        }

        // ---- zigzag (sint32 / sint64) ----

        public static int ReadZInt32(Stream stream)
        {
            uint n = ReadUInt32(stream);
            return (int)(n >> 1) ^ -(int)(n & 1);
        }

        public static void WriteZInt32(Stream stream, int value)
        {
            WriteUInt32(stream, (uint)((value << 1) ^ (value >> 31)));
        }

        public static long ReadZInt64(Stream stream)
        {
            ulong n = ReadUInt64(stream);
            return (long)(n >> 1) ^ -(long)(n & 1);
        }

        public static void WriteZInt64(Stream stream, long value)
        {
            WriteUInt64(stream, (ulong)((value << 1) ^ (value >> 63)));
        }

        // ---- fixed-width, little-endian ----

        public static uint ReadFixed32(Stream stream)
        {
            uint value = 0;
            for (int i = 0; i < 4; i++)
                value |= (uint)ReadByteOrThrow(stream) << (8 * i);
            return value;
        }

        public static ulong ReadFixed64(Stream stream)
        {
            ulong value = 0;
            for (int i = 0; i < 8; i++)
                value |= (ulong)ReadByteOrThrow(stream) << (8 * i);
            return value;
        }

        public static void WriteFixed32(Stream stream, uint value)
        {
            for (int i = 0; i < 4; i++)
                stream.WriteByte((byte)(value >> (8 * i)));
        }

        public static void WriteFixed64(Stream stream, ulong value)
        {
            for (int i = 0; i < 8; i++)
                stream.WriteByte((byte)(value >> (8 * i)));
        }

        public static float ReadFloat(Stream stream)
        {
            return BitConverter.Int32BitsToSingle((int)ReadFixed32(stream));
        }

        public static void WriteFloat(Stream stream, float value)
        {
            WriteFixed32(stream, (uint)BitConverter.SingleToInt32Bits(value));
        }

        public static double ReadDouble(Stream stream)
        {
            return BitConverter.Int64BitsToDouble((long)ReadFixed64(stream));
        }

        public static void WriteDouble(Stream stream, double value)
        {
            WriteFixed64(stream, (ulong)BitConverter.DoubleToInt64Bits(value));
        }

        private static byte ReadByteOrThrow(Stream stream)
        {
            int b = stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return (byte)b;
        }

        // ---- length-delimited ----

        public static byte[] ReadBytes(Stream stream)
        {
            int length = checked((int)ReadUInt32(stream));
            byte[] buffer = new byte[length];
            int offset = 0;
            while (offset < length)
            {
                int read = stream.Read(buffer, offset, length - offset);
                if (read <= 0)
                    throw new EndOfStreamException("Expected " + length + " bytes, got " + offset);
                offset += read;
            }
            return buffer;
        }

        public static void SkipBytes(Stream stream)
        {
            SkipExactly(stream, ReadUInt32(stream));
        }

        public static void WriteBytes(Stream stream, byte[] value)
        {
            WriteUInt32(stream, (uint)value.Length);
            stream.Write(value, 0, value.Length);
        }

        public static string ReadString(Stream stream)
        {
            return Encoding.UTF8.GetString(ReadBytes(stream));
        }

        public static void WriteString(Stream stream, string value)
        {
            WriteBytes(stream, Encoding.UTF8.GetBytes(value));
        }
    }
}
