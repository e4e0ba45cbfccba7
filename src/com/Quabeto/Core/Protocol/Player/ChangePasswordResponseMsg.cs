/*
 * Defines a protobuf message with a numeric error code and an optional password hash string, read
 * and written with the SilentOrbit ProtocolParser helpers. The three stream readers dispatch on
 * the same two tag bytes and skip anything else, stopping at end of stream, at a length read from
 * a varint prefix, or at a caller-given length. Overloads that take a byte array or no instance
 * wrap or create and then delegate. Serialize always writes the code but writes the hash only when
 * it is not null, and SerializeLengthDelimited prefixes that output with its length.
 */
namespace Com.Quabeto.Core.Protocol.Player {
  [global::System.Serializable]
  public class ChangePasswordResponseMsg : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public ChangePasswordResponseMsg() {}
    
    /// <summary>
    /// Field 1, varint. Serialize always writes it, so a value of 0 still produces the bytes 08 00.
    /// </summary>
    public uint ErrorCode {
      get;
      set;
    }

    /// <summary>
    /// Field 2, optional UTF-8 text. Null means absent, so it is left out of the output; an empty
    /// string is still written, as 12 00.
    /// </summary>
    public string NewPasswordHash {
      get;
      set;
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ChangePasswordResponseMsg Deserialize(global::System.IO.Stream stream) {
      ChangePasswordResponseMsg instance = new ChangePasswordResponseMsg();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangePasswordResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ChangePasswordResponseMsg instance = new ChangePasswordResponseMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangePasswordResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ChangePasswordResponseMsg instance = new ChangePasswordResponseMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangePasswordResponseMsg Deserialize(byte[] buffer) {
      ChangePasswordResponseMsg instance = new ChangePasswordResponseMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Decoding assigns only the fields it finds, so a reused instance whose buffer lacks field 2
    /// keeps its previous NewPasswordHash.
    /// </summary>
    public static ChangePasswordResponseMsg Deserialize(byte[] buffer, ChangePasswordResponseMsg instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, taking the rest of the stream as one message.
    /// </summary>
    public static ChangePasswordResponseMsg Deserialize(global::System.IO.Stream stream, ChangePasswordResponseMsg instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Tag byte 8 is field 1 as a varint, and 18 below is field 2 as length-delimited. A
          // repeated field overwrites the earlier value.
          case 8:
            instance.ErrorCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            continue;
          case 18:
            instance.NewPasswordHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            // Unrecognised keys are decoded fully and skipped by wire type, and field number 0 is
            // rejected as corrupt input.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    public static ChangePasswordResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, ChangePasswordResponseMsg instance)
    {
      // The varint prefix gives the body length in bytes; adding Position turns it into the
      // absolute offset where reading must stop.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // An exact match with the limit ends the message; passing it means a field value ran
        // beyond the declared length.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit means the message was cut short.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ErrorCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            continue;
          case 18:
            instance.NewPasswordHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }

    public static ChangePasswordResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, ChangePasswordResponseMsg instance)
    {
      // Same bounded loop as the prefixed variant, with the length supplied by the caller.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ErrorCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            continue;
          case 18:
            instance.NewPasswordHash = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    public static void Serialize(global::System.IO.Stream stream, ChangePasswordResponseMsg instance) {
      global::System.IO.MemoryStream memoryStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Example: ErrorCode 5 with hash "x" is written as 08 05 12 01 78, and with a null hash as
      // 08 05 only.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.ErrorCode);
      // Skipping null here lets a reader tell a missing hash from an empty one, since a new
      // instance leaves it null when field 2 is absent.
      if (instance.NewPasswordHash != null) {
        stream.WriteByte(18);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.NewPasswordHash));
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }
    
    public static byte[] SerializeToBytes(ChangePasswordResponseMsg instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChangePasswordResponseMsg instance)
    {
      // The body is built first so its byte count can go ahead of it; for 08 05 the stream
      // receives 02 08 05.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
    
}
