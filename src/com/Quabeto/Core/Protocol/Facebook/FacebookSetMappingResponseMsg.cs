/*
 * Holds one unsigned response code and converts it to and from the protocol buffer wire format.
 * Each read path ends in one of three loops that set field 1 and skip any other field. The loops
 * differ only in where they stop: at end of stream, at a varint length prefix, or at a length the
 * caller gives. Serialize writes field 1 straight to the target stream. SerializeToBytes buffers
 * that output, and SerializeLengthDelimited prefixes it with its byte count so that
 * DeserializeLengthDelimited can read it back.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Quabeto.Core.Protocol.Facebook {
  [global::System.Serializable]
  public class FacebookSetMappingResponseMsg : pb::IProtoBuf
  {
    public FacebookSetMappingResponseMsg() {}
    /// <summary>
    /// Starts at 0 on a new instance and stays 0 when the incoming bytes omit field 1.
    /// </summary>
    private uint _ResponseCode;
    public uint ResponseCode
    {
      get { return _ResponseCode; }
      set { _ResponseCode = value; }
    }

    /// <summary>
    /// Reads into this same object, so a buffer without field 1 leaves the current ResponseCode in
    /// place instead of resetting it.
    /// </summary>
    public pb::IProtoBuf ToObject (byte[] buffer)
    {
      return Deserialize (buffer, this);
    }

    /// <summary>
    /// Deserialize the message
    /// </summary>
    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg Deserialize(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg();
      Deserialize(stream, instance);
      return instance;
    }


    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg Deserialize(byte[] buffer)
    {
      var instance = new Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg Deserialize(byte[] buffer, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
    }

    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg Deserialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      // Runs until ReadByte returns -1, so the whole rest of the stream is taken as one message;
      // an empty stream leaves the instance unchanged.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // 8 is the key byte for field 1 with varint wire type (1 << 3 | 0); for example 08 96 01
          // sets ResponseCode to 150. A repeated field 1 overwrites the earlier value, so the last
          // one wins.
          case 8:
            instance.ResponseCode = pb::ProtocolParser.ReadUInt32(stream);
            continue;
          default:
            // Any other first byte may begin a multi-byte key, so ReadKey finishes decoding it
            // before SkipKey discards the value by its wire type; unknown fields are dropped, not
            // kept.
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
       }
     }
     return instance;
   }



    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      // The prefix counts only the bytes after itself, so the limit is taken from Position once
      // the prefix is read, and the stream must report Position. A prefix of 0 returns at once
      // with nothing read.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message; passing it means a field value ran past
        // the declared length, which is rejected.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
              break;
          else throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit means the message was cut short, unlike the
        // open-ended Deserialize, where -1 is a normal stop.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ResponseCode = pb::ProtocolParser.ReadUInt32(stream);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
       }
     }
     return instance;
    }

    public static Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      // Same bounded loop as DeserializeLengthDelimited, but the caller supplies the byte count
      // instead of it being read from the stream.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
              break;
          else throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.ResponseCode = pb::ProtocolParser.ReadUInt32(stream);
            continue;
          default:
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
       }
     }
     return instance;
    }


    public byte[] ToBytes() { return SerializeToBytes(this); }

    /// <summary>
    /// Serialize the instance into the stream
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      //Pop the Stack again since we are using the stream directly for speed
      global::System.IO.MemoryStream msField0Stack = pb::ProtocolParser.Stack.Pop();
      // Field 1 is written even when it is 0, as 08 00, so the output is never empty.
      stream.WriteByte(8);
      pb::ProtocolParser.WriteUInt32(stream, instance.ResponseCode);

      //Return the stack
      pb::ProtocolParser.Stack.Push(msField0Stack);
      return;
    }
    public static byte[] SerializeToBytes(Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray returns just the bytes written, not the stream's spare buffer capacity.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Facebook.FacebookSetMappingResponseMsg instance)
    {
      // The message is serialized to an array first because its length must be known before the
      // varint prefix is written; for ResponseCode 150 this writes 03 08 96 01.
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, (int)data.Length);
    }
  
  }
  
}

#endregion
#pragma warning restore 1591, 0612
