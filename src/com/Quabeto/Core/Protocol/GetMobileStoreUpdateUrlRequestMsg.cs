/*
 * Carries two strings, a required Store and an optional AppPackage, and converts them to and from
 * the protocol buffer wire format. Reading goes through three loops that set fields 1 and 2 as
 * UTF-8 strings and skip every other field. The loops stop at end of stream, at a varint length
 * prefix, or at a length the caller gives. Writing rejects a null Store, leaves out a null
 * AppPackage and writes straight to the target stream. SerializeToBytes buffers that output, and
 * SerializeLengthDelimited adds a length prefix that DeserializeLengthDelimited reads back.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Quabeto.Core.Protocol {
  [global::System.Serializable]
  public class GetMobileStoreUpdateUrlRequestMsg : pb::IProtoBuf
  {
    public GetMobileStoreUpdateUrlRequestMsg() {}
    /// <summary>
    /// Null on a new instance; Serialize refuses to write while it is still null.
    /// </summary>
    private string _Store;
    public string Store
    {
      get { return _Store; }
      set { _Store = value; }
    }
    /// <summary>
    /// Optional: it stays null when field 2 is absent on input and is left out entirely on output.
    /// </summary>
    private string _AppPackage;
    public string AppPackage
    {
      get { return _AppPackage; }
      set { _AppPackage = value; }
    }

    public pb::IProtoBuf ToObject (byte[] buffer)
    {
      // Fills this object in place, so fields absent from the buffer keep the values the instance
      // already had.
      return Deserialize (buffer, this);
    }

    /// <summary>
    /// Deserialize the message
    /// </summary>
    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg Deserialize(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg();
      Deserialize(stream, instance);
      return instance;
    }


    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg Deserialize(byte[] buffer)
    {
      var instance = new Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg Deserialize(byte[] buffer, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
    }

    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg Deserialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      // Reads until ReadByte returns -1, treating the rest of the stream as one message; empty
      // input leaves both strings as they were.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // 10 is field 1 with length-delimited wire type (1 << 3 | 2), and 18 is field 2 (2 << 3
          // | 2). A repeated key overwrites the earlier value, so the last string wins.
          case 10:
            instance.Store = pb::ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AppPackage = pb::ProtocolParser.ReadString(stream);
            continue;
          default:
            // Other first bytes may start a multi-byte key, so ReadKey completes it and SkipKey
            // discards the value according to its wire type.
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
       }
     }
     return instance;
   }



    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      // The limit counts from the position just after the varint prefix, so the stream must report
      // Position. A prefix of 0 returns with nothing read.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Stopping exactly at the limit ends the message; overshooting means a string's own length
        // ran past the declared message length, which is rejected.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
              break;
          else throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the message is truncated, not that it finished
        // normally.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Store = pb::ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AppPackage = pb::ProtocolParser.ReadString(stream);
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

    public static Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg DeserializeLength(global::System.IO.Stream stream, int length, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      // Same bounded loop, with the byte count passed in by the caller rather than read from the
      // stream.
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
          case 10:
            instance.Store = pb::ProtocolParser.ReadString(stream);
            continue;
          case 18:
            instance.AppPackage = pb::ProtocolParser.ReadString(stream);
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
    public static void Serialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      //Pop the Stack again since we are using the stream directly for speed
      global::System.IO.MemoryStream msField0Stack = pb::ProtocolParser.Stack.Pop();
      // The null check comes before any byte is written, so a missing Store leaves no partial
      // field 1 in the stream.
      if (instance.Store == null)
          throw new global::System.ArgumentNullException("Store", "Required by proto specification.");
      stream.WriteByte(10);
      // Each string goes out as its key, a varint byte count and the UTF-8 bytes. Store "ab"
      // becomes 0A 02 61 62, and an empty Store still writes 0A 00.
      pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Store));
      // A null AppPackage writes nothing, while an empty one still writes 12 00, so it reads back
      // as an empty string rather than null.
      if(instance.AppPackage != null)
      {
        stream.WriteByte(18);
        pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.AppPackage));
      }

      //Return the stack
      pb::ProtocolParser.Stack.Push(msField0Stack);
      return;
    }
    public static byte[] SerializeToBytes(Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray copies exactly the written bytes, not the stream's spare capacity.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.GetMobileStoreUpdateUrlRequestMsg instance)
    {
      // The full message is built first so its length is known for the varint prefix that
      // DeserializeLengthDelimited expects.
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, (int)data.Length);
    }
  
  }
  
}

#endregion
#pragma warning restore 1591, 0612
