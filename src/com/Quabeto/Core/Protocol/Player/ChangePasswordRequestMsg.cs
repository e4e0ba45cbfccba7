/*
 * Defines a protobuf message carrying two strings, NewPassword and OldPassword, decoded and
 * encoded with the SilentOrbit ProtocolParser helpers. The stream readers, unbounded,
 * length-prefixed and caller-bounded, share one switch on the tag byte and skip any unrecognised
 * key. Overloads without an instance create a new one, and byte-array overloads wrap the buffer in
 * a MemoryStream before delegating. Serialize requires both strings to be non-null and writes them
 * as UTF-8 in field order. SerializeLengthDelimited builds the body first and then writes its
 * length ahead of it.
 */
namespace Com.Quabeto.Core.Protocol.Player {
  [global::System.Serializable]
  public class ChangePasswordRequestMsg : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public ChangePasswordRequestMsg() {}
    
    /// <summary>
    /// Field 1, length-delimited UTF-8 text. Serialize throws when it is null, but decoding does
    /// not check that it was present, so a parsed message may leave it null.
    /// </summary>
    public string NewPassword {
      get;
      set;
    }

    /// <summary>
    /// Field 2, length-delimited UTF-8 text, with the same rules as NewPassword: required on write,
    /// not checked on read.
    /// </summary>
    public string OldPassword {
      get;
      set;
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static ChangePasswordRequestMsg Deserialize(global::System.IO.Stream stream) {
      ChangePasswordRequestMsg instance = new ChangePasswordRequestMsg();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static ChangePasswordRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      ChangePasswordRequestMsg instance = new ChangePasswordRequestMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static ChangePasswordRequestMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      ChangePasswordRequestMsg instance = new ChangePasswordRequestMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ChangePasswordRequestMsg Deserialize(byte[] buffer) {
      ChangePasswordRequestMsg instance = new ChangePasswordRequestMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Assigns only the fields present in the buffer, so values already on a reused instance
    /// survive when a field is absent.
    /// </summary>
    public static ChangePasswordRequestMsg Deserialize(byte[] buffer, ChangePasswordRequestMsg instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Consumes the stream until ReadByte returns -1, so the message must be the last thing in the
    /// stream.
    /// </summary>
    public static ChangePasswordRequestMsg Deserialize(global::System.IO.Stream stream, ChangePasswordRequestMsg instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Tag byte 10 is field 1 with wire type 2 (length-delimited), and 18 below is field 2
          // with wire type 2. Both fit in one byte because their field numbers are below 16.
          case 10:
            instance.NewPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.OldPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            // Any other key is decoded fully and its value skipped; field number 0 cannot occur in
            // valid protobuf and aborts the read.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    public static ChangePasswordRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream, ChangePasswordRequestMsg instance)
    {
      // The varint length prefix plus the current Position gives the absolute end offset, which
      // requires a stream that supports Position.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // A string read that runs past the limit is caught here on the next pass, because the loop
        // only stops cleanly on an exact match.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Input ending before the limit means a truncated message, so it raises an error instead
        // of returning a partly filled instance.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.NewPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.OldPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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

    public static ChangePasswordRequestMsg DeserializeLength(global::System.IO.Stream stream, int length, ChangePasswordRequestMsg instance)
    {
      // The length comes from the caller rather than from a prefix; otherwise the loop works like
      // the prefixed variant.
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
          case 10:
            instance.NewPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.OldPassword = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
    
    public static void Serialize(global::System.IO.Stream stream, ChangePasswordRequestMsg instance) {
      global::System.IO.MemoryStream memoryStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Both strings are required, and a null string raises ArgumentNullException naming the
      // missing property.
      if (instance.NewPassword == null)
        throw new global::System.ArgumentNullException("NewPassword", "Required by proto specification.");
      stream.WriteByte(10);
      // The length prefix is the UTF-8 byte count, not the character count. Example: NewPassword
      // "ab" becomes 0A 02 61 62, while a single "é" would take two bytes and a prefix of 02.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.NewPassword));

      // This check runs after field 1 has been written, so a null OldPassword raises the exception
      // with NewPassword's bytes already on the target stream.
      if (instance.OldPassword == null)
        throw new global::System.ArgumentNullException("OldPassword", "Required by proto specification.");
      stream.WriteByte(18);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.OldPassword));
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }
    
    public static byte[] SerializeToBytes(ChangePasswordRequestMsg instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChangePasswordRequestMsg instance)
    {
      // Serializing into a separate buffer first supplies the exact body length. Example: "ab" and
      // "c" give a 7-byte body, 0A 02 61 62 12 01 63, so the prefix is 07.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
    
}
