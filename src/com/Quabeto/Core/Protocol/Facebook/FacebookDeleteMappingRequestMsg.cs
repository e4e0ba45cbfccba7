/*
 * Defines a message type with no fields that reads and writes the protobuf wire format through the
 * SilentOrbit ProtocolParser helpers. Every read path walks the input key by key. No field is
 * declared, so each key is decoded and its value skipped, and the resulting instance carries
 * nothing from the input. The static overloads that take no instance create a fresh one and
 * delegate to the instance-filling variants, and the byte-array forms wrap the buffer in a
 * MemoryStream. Serialization emits no bytes, so the length-delimited form writes only a zero
 * length prefix.
 */
namespace Com.Quabeto.Core.Protocol.Facebook {
  [global::System.Serializable]
  public class FacebookDeleteMappingRequestMsg : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public FacebookDeleteMappingRequestMsg() {}
    
    /// <summary>
    /// Decodes into this same object and returns it, so a caller holding only the IProtoBuf
    /// interface can fill an existing instance without knowing the concrete type.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static FacebookDeleteMappingRequestMsg Deserialize(global::System.IO.Stream stream) {
      FacebookDeleteMappingRequestMsg instance = new FacebookDeleteMappingRequestMsg();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static FacebookDeleteMappingRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      FacebookDeleteMappingRequestMsg instance = new FacebookDeleteMappingRequestMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static FacebookDeleteMappingRequestMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      FacebookDeleteMappingRequestMsg instance = new FacebookDeleteMappingRequestMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FacebookDeleteMappingRequestMsg Deserialize(byte[] buffer) {
      FacebookDeleteMappingRequestMsg instance = new FacebookDeleteMappingRequestMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    public static FacebookDeleteMappingRequestMsg Deserialize(byte[] buffer, FacebookDeleteMappingRequestMsg instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Stops only when ReadByte returns -1, so it consumes everything left in the stream; when
    /// other data follows the message in the same stream, use DeserializeLengthDelimited or
    /// DeserializeLength instead.
    /// </summary>
    public static FacebookDeleteMappingRequestMsg Deserialize(global::System.IO.Stream stream, FacebookDeleteMappingRequestMsg instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          default:
            // ReadKey combines this first byte with any continuation bytes into a field number and
            // wire type. Field number 0 is not allowed by the protobuf format, so it marks input
            // that is corrupt or misaligned.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // SkipKey moves past the value according to its wire type, which keeps the next read
            // aligned on a key even though the field is not recognised.
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    public static FacebookDeleteMappingRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream, FacebookDeleteMappingRequestMsg instance)
    {
      // The message is preceded by a varint byte count; adding the current Position turns it into
      // an absolute end offset, so the stream must support Position.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message, while being past it means a skipped value
        // ran beyond the declared length. Example: a prefix of 0 read when Position becomes 5
        // gives limit 5, and the loop returns at once.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Within a bounded message, running out of input before the limit is an error, unlike the
        // unbounded Deserialize where -1 is the normal stop.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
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

    public static FacebookDeleteMappingRequestMsg DeserializeLength(global::System.IO.Stream stream, int length, FacebookDeleteMappingRequestMsg instance)
    {
      // The caller supplies the byte count, so no length prefix is read here; the same exact-limit
      // rule applies.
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
    
    /// <summary>
    /// No field data is written, so SerializeToBytes returns an empty array for any instance.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, FacebookDeleteMappingRequestMsg instance) {
      global::System.IO.MemoryStream memoryStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }
    
    public static byte[] SerializeToBytes(FacebookDeleteMappingRequestMsg instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FacebookDeleteMappingRequestMsg instance)
    {
      // Serializing into a separate buffer first gives the exact byte count for the varint prefix;
      // for this type the count is 0, so the output is the single byte 0x00.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
    
}
