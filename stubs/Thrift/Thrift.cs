// Stand-in for the Apache Thrift C# runtime (synchronous API): struct interfaces, the protocol
// contract the generated tracking structs call, skip helper, and a binary protocol over a stream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Thrift.Transport;

namespace Thrift
{
    public class TException : Exception
    {
        public TException()
        {
        }

        public TException(string message) : base(message)
        {
        }
    }
}

namespace Thrift.Collections
{
    /// <summary>
    /// THashSet derives from HashSet in this stub, so every HashSet member is available on it.
    /// Thrift's THashSet implements ICollection&lt;T&gt; around an inner set.
    /// </summary>
    public class THashSet<T> : HashSet<T>
    {
    }
}

namespace Thrift.Transport
{
    /// <summary>
    /// This stub's exception carries only a message. Thrift's TTransportException also carries an
    /// ExceptionType, such as NotOpen or EndOfFile, that callers can test.
    /// </summary>
    public class TTransportException : TException
    {
        public TTransportException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// This stub's transport has no IsOpen, Open or Close. Thrift's TTransport declares these, and
    /// protocol users may call them.
    /// </summary>
    public abstract class TTransport : IDisposable
    {
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);
        public abstract void Flush();

        public void Write(byte[] buf)
        {
            Write(buf, 0, buf.Length);
        }

        /// <summary>Reads exactly len bytes or throws.</summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int n = Read(buf, off + got, len - got);
                if (n <= 0)
                    throw new TTransportException("Cannot read, remote side has closed");
                got += n;
            }
            return got;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Transport reading from one stream and writing to another (either may be null).</summary>
    public class TStreamTransport : TTransport
    {
        public Stream InputStream { get; private set; }
        public Stream OutputStream { get; private set; }

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            InputStream = inputStream;
            OutputStream = outputStream;
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (InputStream == null)
                throw new TTransportException("Cannot read from null input stream");
            return InputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (OutputStream == null)
                throw new TTransportException("Cannot write to null output stream");
            OutputStream.Write(buf, off, len);
        }

        public override void Flush()
        {
            if (OutputStream != null)
                OutputStream.Flush();
        }

        public override void Dispose()
        {
            if (InputStream != null)
                InputStream.Dispose();
            if (OutputStream != null && OutputStream != InputStream)
                OutputStream.Dispose();
        }
    }
}

namespace Thrift.Protocol
{
    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }

    public interface TBase : TAbstractBase
    {
        void Read(TProtocol iprot);
    }

    public enum TType : byte
    {
        Stop = 0,
        Void = 1,
        Bool = 2,
        Byte = 3,
        Double = 4,
        I16 = 6,
        I32 = 8,
        I64 = 10,
        String = 11,
        Struct = 12,
        Map = 13,
        Set = 14,
        List = 15
    }

    public struct TField
    {
        public string Name { get; set; }
        public TType Type { get; set; }
        public short ID { get; set; }

        public TField(string name, TType type, short id)
        {
            Name = name;
            Type = type;
            ID = id;
        }
    }

    public struct TStruct
    {
        public string Name { get; set; }

        public TStruct(string name)
        {
            Name = name;
        }
    }

    public struct TList
    {
        public TType ElementType { get; set; }
        public int Count { get; set; }

        public TList(TType elementType, int count)
        {
            ElementType = elementType;
            Count = count;
        }
    }

    public struct TSet
    {
        public TType ElementType { get; set; }
        public int Count { get; set; }

        public TSet(TType elementType, int count)
        {
            ElementType = elementType;
            Count = count;
        }
    }

    public struct TMap
    {
        public TType KeyType { get; set; }
        public TType ValueType { get; set; }
        public int Count { get; set; }

        public TMap(TType keyType, TType valueType, int count)
        {
            KeyType = keyType;
            ValueType = valueType;
            Count = count;
        }
    }

    public class TProtocolException : TException
    {
        public const int UNKNOWN = 0;
        public const int INVALID_DATA = 1;
        public const int NEGATIVE_SIZE = 2;
        public const int SIZE_LIMIT = 3;
        public const int BAD_VERSION = 4;
        public const int NOT_IMPLEMENTED = 5;
        public const int DEPTH_LIMIT = 6;

        public int Type { get; private set; }

        public TProtocolException(int type) : this(type, "Thrift protocol error " + type)
        {
        }

        public TProtocolException(int type, string message) : base(message)
        {
            Type = type;
        }

        public int getType()
        {
            return Type;
        }
    }

    /// <summary>How structs are read and written; concrete protocols pick the byte layout.</summary>
    public abstract class TProtocol : IDisposable
    {
        protected TTransport trans;

        protected TProtocol(TTransport trans)
        {
            this.trans = trans;
        }

        public TTransport Transport
        {
            get { return trans; }
        }

        /// <summary>
        /// This stub's protocol has only struct, field, container and value methods. Thrift's
        /// TProtocol also declares WriteMessageBegin/ReadMessageBegin and their end calls for RPC
        /// messages.
        /// </summary>
        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteMapBegin(TMap map);
        public abstract void WriteMapEnd();
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteSetBegin(TSet set);
        public abstract void WriteSetEnd();
        public abstract void WriteBool(bool b);
        public abstract void WriteByte(sbyte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteDouble(double d);
        public abstract void WriteBinary(byte[] b);

        public virtual void WriteString(string s)
        {
            // A null string is written as an empty binary value here. Thrift's WriteString passes
            // the string straight to Encoding.UTF8.GetBytes, which throws ArgumentNullException on
            // null.
            WriteBinary(Encoding.UTF8.GetBytes(s ?? string.Empty));
        }

        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract TSet ReadSetBegin();
        public abstract void ReadSetEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract byte[] ReadBinary();

        public virtual string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBinary());
        }

        public void Dispose()
        {
            if (trans != null)
                trans.Dispose();
        }
    }

    /// <summary>Thrift binary encoding: big-endian integers, fields as type byte + i16 id, a 0 byte ends a struct.</summary>
    public class TBinaryProtocol : TProtocol
    {
        private readonly byte[] buf = new byte[8];

        public TBinaryProtocol(TTransport trans) : base(trans)
        {
        }

        private void WriteBigEndian(ulong value, int size)
        {
            for (int i = 0; i < size; i++)
                buf[i] = (byte)(value >> (8 * (size - 1 - i)));
            trans.Write(buf, 0, size);
        }

        private ulong ReadBigEndian(int size)
        {
            trans.ReadAll(buf, 0, size);
            ulong value = 0;
            for (int i = 0; i < size; i++)
                value = (value << 8) | buf[i];
            return value;
        }

        private int ReadSize()
        {
            int size = ReadI32();
            if (size < 0)
                throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative size: " + size);
            return size;
        }

        public override void WriteStructBegin(TStruct struc) { }
        public override void WriteStructEnd() { }

        public override void WriteFieldBegin(TField field)
        {
            WriteByte((sbyte)field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd() { }

        public override void WriteFieldStop()
        {
            WriteByte((sbyte)TType.Stop);
        }

        public override void WriteMapBegin(TMap map)
        {
            WriteByte((sbyte)map.KeyType);
            WriteByte((sbyte)map.ValueType);
            WriteI32(map.Count);
        }

        public override void WriteMapEnd() { }

        public override void WriteListBegin(TList list)
        {
            WriteByte((sbyte)list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd() { }

        public override void WriteSetBegin(TSet set)
        {
            WriteByte((sbyte)set.ElementType);
            WriteI32(set.Count);
        }

        public override void WriteSetEnd() { }

        public override void WriteBool(bool b)
        {
            WriteByte(b ? (sbyte)1 : (sbyte)0);
        }

        public override void WriteByte(sbyte b)
        {
            WriteBigEndian((byte)b, 1);
        }

        public override void WriteI16(short i16)
        {
            WriteBigEndian((ushort)i16, 2);
        }

        public override void WriteI32(int i32)
        {
            WriteBigEndian((uint)i32, 4);
        }

        public override void WriteI64(long i64)
        {
            WriteBigEndian((ulong)i64, 8);
        }

        public override void WriteDouble(double d)
        {
            WriteI64(BitConverter.DoubleToInt64Bits(d));
        }

        public override void WriteBinary(byte[] b)
        {
            WriteI32(b.Length);
            trans.Write(b, 0, b.Length);
        }

        public override TStruct ReadStructBegin()
        {
            return new TStruct(string.Empty);
        }

        public override void ReadStructEnd() { }

        public override TField ReadFieldBegin()
        {
            TType type = (TType)ReadByte();
            short id = type == TType.Stop ? (short)0 : ReadI16();
            return new TField(string.Empty, type, id);
        }

        public override void ReadFieldEnd() { }

        public override TMap ReadMapBegin()
        {
            TType keyType = (TType)ReadByte();
            TType valueType = (TType)ReadByte();
            return new TMap(keyType, valueType, ReadSize());
        }

        public override void ReadMapEnd() { }

        public override TList ReadListBegin()
        {
            TType elementType = (TType)ReadByte();
            return new TList(elementType, ReadSize());
        }

        public override void ReadListEnd() { }

        public override TSet ReadSetBegin()
        {
            TType elementType = (TType)ReadByte();
            return new TSet(elementType, ReadSize());
        }

        public override void ReadSetEnd() { }

        public override bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public override sbyte ReadByte()
        {
            return (sbyte)(byte)ReadBigEndian(1);
        }

        public override short ReadI16()
        {
            return (short)(ushort)ReadBigEndian(2);
        }

        public override int ReadI32()
        {
            return (int)(uint)ReadBigEndian(4);
        }

        public override long ReadI64()
        {
            return (long)ReadBigEndian(8);
        }

        public override double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadI64());
        }

        public override byte[] ReadBinary()
        {
            byte[] b = new byte[ReadSize()];
            trans.ReadAll(b, 0, b.Length);
            return b;
        }
    }

    public static class TProtocolUtil
    {
        private const int MaxDepth = 64;

        /// <summary>Reads and discards one value of the given type, including nested containers.</summary>
        public static void Skip(TProtocol prot, TType type)
        {
            Skip(prot, type, MaxDepth);
        }

        private static void Skip(TProtocol prot, TType type, int depth)
        {
            if (depth <= 0)
                throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "Depth limit exceeded while skipping");
            switch (type)
            {
                case TType.Bool: prot.ReadBool(); break;
                case TType.Byte: prot.ReadByte(); break;
                case TType.I16: prot.ReadI16(); break;
                case TType.I32: prot.ReadI32(); break;
                case TType.I64: prot.ReadI64(); break;
                case TType.Double: prot.ReadDouble(); break;
                case TType.String: prot.ReadBinary(); break;
                case TType.Struct:
                    prot.ReadStructBegin();
                    while (true)
                    {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                            break;
                        Skip(prot, field.Type, depth - 1);
                        prot.ReadFieldEnd();
                    }
                    prot.ReadStructEnd();
                    break;
                case TType.Map:
                    TMap map = prot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        Skip(prot, map.KeyType, depth - 1);
                        Skip(prot, map.ValueType, depth - 1);
                    }
                    prot.ReadMapEnd();
                    break;
                case TType.Set:
                    TSet set = prot.ReadSetBegin();
                    for (int i = 0; i < set.Count; i++)
                        Skip(prot, set.ElementType, depth - 1);
                    prot.ReadSetEnd();
                    break;
                case TType.List:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                        Skip(prot, list.ElementType, depth - 1);
                    prot.ReadListEnd();
                    break;
                default:
                    throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown type to skip: " + type);
            }
        }
    }
}
