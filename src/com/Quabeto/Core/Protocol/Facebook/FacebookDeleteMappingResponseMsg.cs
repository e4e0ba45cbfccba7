/*
 * Defines a protobuf message holding one unsigned response code, read and written with the
 * SilentOrbit ProtocolParser helpers. The three stream readers share one field switch and differ
 * only in how they stop: end of stream, a varint length prefix, or a caller-given length.
 * Byte-array and instance-free overloads wrap the input or create an instance and delegate to
 * these. Serialize always emits the code as field 1, and SerializeLengthDelimited prefixes that
 * output with its byte count so a reader can find where the message ends.
 */
namespace Com.Quabeto.Core.Protocol.Facebook {
  [global::System.Serializable]
  public class FacebookDeleteMappingResponseMsg : SilentOrbit.ProtocolBuffers.IProtoBuf {
    public FacebookDeleteMappingResponseMsg() {}
    
    /// <summary>
    /// Field 1, varint encoded. Serialize writes it even when it is 0, and a decoded message that
    /// lacks the field leaves the value already on the instance, which is 0 for a new one.
    /// </summary>
    public uint ResponseCode {
      get;
      set;
    }

    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }

    public static FacebookDeleteMappingResponseMsg Deserialize(global::System.IO.Stream stream) {
      FacebookDeleteMappingResponseMsg instance = new FacebookDeleteMappingResponseMsg();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static FacebookDeleteMappingResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      FacebookDeleteMappingResponseMsg instance = new FacebookDeleteMappingResponseMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static FacebookDeleteMappingResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      FacebookDeleteMappingResponseMsg instance = new FacebookDeleteMappingResponseMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FacebookDeleteMappingResponseMsg Deserialize(byte[] buffer) {
      FacebookDeleteMappingResponseMsg instance = new FacebookDeleteMappingResponseMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Only fields found in the buffer are assigned, so when a reused instance is decoded from a
    /// buffer lacking field 1, it keeps its earlier ResponseCode.
    /// </summary>
    public static FacebookDeleteMappingResponseMsg Deserialize(byte[] buffer, FacebookDeleteMappingResponseMsg instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Runs until ReadByte returns -1, so the whole remainder of the stream is taken as this one
    /// message.
    /// </summary>
    public static FacebookDeleteMappingResponseMsg Deserialize(global::System.IO.Stream stream, FacebookDeleteMappingResponseMsg instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Tag byte 8 is field 1 shifted left three bits with wire type 0 (varint). If the field
          // occurs more than once, each occurrence overwrites the last, so the final one wins.
          case 8:
            instance.ResponseCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            continue;
          default:
            // Any other key is decoded in full, rejected if its field number is 0, and otherwise
            // skipped by wire type so reading stays aligned.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    public static FacebookDeleteMappingResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, FacebookDeleteMappingResponseMsg instance)
    {
      // The varint prefix counts the bytes of the message body; adding Position gives the absolute
      // end, so the stream must support Position.
      long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly on the limit is normal; overshooting means a value crossed the declared
        // boundary. Example: prefix 3 read when Position becomes 10 gives limit 13, and the body
        // 08 AC 02 ends exactly at 13.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Input ending before the limit is reported as truncation rather than treated as the end
        // of the message.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ResponseCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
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

    public static FacebookDeleteMappingResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, FacebookDeleteMappingResponseMsg instance)
    {
      // Same bounded loop, but the caller supplies the body length instead of it being read from a
      // prefix.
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
            instance.ResponseCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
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
    
    public static void Serialize(global::System.IO.Stream stream, FacebookDeleteMappingResponseMsg instance) {
      global::System.IO.MemoryStream memoryStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Example: ResponseCode 300 is written as 08 AC 02, where AC carries the low seven bits 0x2C
      // plus the continuation bit and 02 carries 300 >> 7.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.ResponseCode);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
    }
    
    public static byte[] SerializeToBytes(FacebookDeleteMappingResponseMsg instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FacebookDeleteMappingResponseMsg instance)
    {
      // The body is serialized first to learn its length; for ResponseCode 300 the stream receives
      // 03 followed by 08 AC 02.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
    
}
