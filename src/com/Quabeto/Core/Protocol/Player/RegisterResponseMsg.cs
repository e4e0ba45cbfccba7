/*
 * Encodes and decodes a register response, an integer error code and a result string, in protocol
 * buffer wire format. The static Deserialize overloads differ only in where reading stops: at
 * stream end, after a leading varint length, or after a byte count the caller gives. Each one
 * fills an instance by matching the one-byte keys for fields 1 and 2 and skipping any other field.
 * Serialize writes field 1 every time and field 2 only when the string is non-null.
 * SerializeToBytes and SerializeLengthDelimited wrap it for byte arrays and length-prefixed
 * framing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Player
{
  [Serializable] 
  public class RegisterResponseMsg : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    public RegisterResponseMsg(){}
    public int ErrorCode { get; set; }
    public string RegResult { get; set; }
    #region IProtoBuf impl
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      // Fills this same instance from the buffer and returns it, so a field the buffer lacks keeps
      // its current value.
      return Deserialize(buffer, this);
    }
    #endregion
    public static RegisterResponseMsg Deserialize(global::System.IO.Stream stream)
    {      RegisterResponseMsg instance = new RegisterResponseMsg();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static RegisterResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {      RegisterResponseMsg instance = new RegisterResponseMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static RegisterResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {      RegisterResponseMsg instance = new RegisterResponseMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static RegisterResponseMsg Deserialize(byte[] buffer)
    {
      RegisterResponseMsg instance = new RegisterResponseMsg();
      using (MemoryStream ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static RegisterResponseMsg Deserialize(byte[] buffer, RegisterResponseMsg instance)
    {
      using (MemoryStream ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static RegisterResponseMsg Deserialize(global::System.IO.Stream stream, RegisterResponseMsg instance)
    {
      while (true)
      {
        // Running out of bytes here, at a key boundary, is the only way this overload ends
        // normally.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
        // A key byte is field number times eight plus wire type: 8 is field 1 as a varint, 18 is
        // field 2 as length-delimited.
        case 8:
            // Serialize casts to ulong, so a negative code is written as a ten-byte varint, and
            // this cast back to int keeps its low 32 bits, restoring the value.
            instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        case 18:
            instance.RegResult = ProtocolParser.ReadString(stream);
            continue;
        }
        // Any other key, including multi-byte keys for high field numbers, is decoded in full and
        // its value skipped, so unknown fields do not stop parsing.
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    public static RegisterResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, RegisterResponseMsg instance)
    {
      // The limit is absolute: the prefix value plus the position after the prefix. A prefix of 5
      // read from position 0 ends at position 1, giving a limit of 6.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Landing exactly on the limit ends the message. Passing it means the last field ran
        // across the boundary, which is rejected.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
    int keyByte = stream.ReadByte();
        // Unlike the unbounded overload, the stream ending before the limit is an error here.
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
        case 8:
            instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        case 18:
            instance.RegResult = ProtocolParser.ReadString(stream);
            continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    public static RegisterResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, RegisterResponseMsg instance)
    {
      // Reads Position, so the stream must support it. Length counts bytes from the current
      // position.
      long limit = stream.Position + length;
      while(true)
      {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
    int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
        case 8:
            instance.ErrorCode = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        case 18:
            instance.RegResult = ProtocolParser.ReadString(stream);
            continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        uint field = key.Field;
        if (field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    
    #region Helper
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    #endregion
    #region Serialize
    public static void Serialize(global::System.IO.Stream stream, RegisterResponseMsg instance)
    {
      MemoryStream ms = ProtocolParser.Stack.Pop();
      // Field 1 is written even when the code is zero, so the output always holds at least two
      // bytes.
      stream.WriteByte((byte)8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ErrorCode);
      // A null result is left out entirely, so it decodes as null, while an empty string is
      // written with length zero.
      if (instance.RegResult != null) {
        stream.WriteByte((byte)18);
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.RegResult));
      }
    ProtocolParser.Stack.Push(ms);
    }
    public static byte[] SerializeToBytes(RegisterResponseMsg instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(Stream stream, RegisterResponseMsg instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      // The prefix is the body's byte count, which DeserializeLengthDelimited adds to its position
      // to find where the message ends.
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
  }
}
