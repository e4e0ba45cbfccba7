/*
 * Carries one required string and converts it to and from the protocol buffer wire format. Three
 * read loops set field 1 as a UTF-8 string and skip other fields. They stop at end of stream, at a
 * varint length prefix, or at a length the caller gives. Serialize refuses a null string and
 * otherwise writes field 1 straight to the target stream. SerializeToBytes buffers that output,
 * and SerializeLengthDelimited prefixes it with its length for DeserializeLengthDelimited.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Quabeto.Core.Protocol.Player {
  [global::System.Serializable]
  public class ForumLoginDataResponseMsg : pb::IProtoBuf
  {
    public ForumLoginDataResponseMsg() {}
    /// <summary>
    /// Null on a new instance and after reading input that lacks field 1; Serialize throws while it
    /// is null.
    /// </summary>
    private string _ForumDataMsg;
    public string ForumDataMsg
    {
      get { return _ForumDataMsg; }
      set { _ForumDataMsg = value; }
    }

    public pb::IProtoBuf ToObject (byte[] buffer)
    {
      // Deserializes into this object, so if the buffer lacks field 1 the existing ForumDataMsg is
      // kept.
      return Deserialize (buffer, this);
    }

    /// <summary>
    /// Deserialize the message
    /// </summary>
    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg Deserialize(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg();
      Deserialize(stream, instance);
      return instance;
    }


    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg Deserialize(byte[] buffer)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg Deserialize(byte[] buffer, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg Deserialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      // Reads until ReadByte returns -1; the rest of the stream is treated as one message.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // 10 is field 1 with length-delimited wire type (1 << 3 | 2). A repeated field 1
          // overwrites the earlier value, so the last one wins.
          case 10:
            instance.ForumDataMsg = pb::ProtocolParser.ReadString(stream);
            continue;
          default:
            // Other first bytes may begin a multi-byte key, so ReadKey completes it, field 0 is
            // treated as corruption, and SkipKey discards the value by wire type.
            var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
       }
     }
     return instance;
   }



    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      // The prefix counts the bytes after itself, so the limit is set from Position once the
      // prefix is read; the stream must report Position.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Ending exactly at the limit finishes the message; overshooting means the string's own
        // length ran past the declared message length.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
              break;
          else throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the message was truncated.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.ForumDataMsg = pb::ProtocolParser.ReadString(stream);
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

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      // Same bounded loop, with the length supplied by the caller instead of read from the stream.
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
            instance.ForumDataMsg = pb::ProtocolParser.ReadString(stream);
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
    public static void Serialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      //Pop the Stack again since we are using the stream directly for speed
      global::System.IO.MemoryStream msField0Stack = pb::ProtocolParser.Stack.Pop();
      // Checked before anything is written, so a null string leaves no partial field in the
      // output.
      if (instance.ForumDataMsg == null)
          throw new global::System.ArgumentNullException("ForumDataMsg", "Required by proto specification.");
      stream.WriteByte(10);
      // Written as key 0A, a varint byte count and the UTF-8 bytes. "hi" becomes 0A 02 68 69, and
      // an empty string becomes 0A 00, which reads back as empty rather than null.
      pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ForumDataMsg));

      //Return the stack
      pb::ProtocolParser.Stack.Push(msField0Stack);
      return;
    }
    public static byte[] SerializeToBytes(Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // ToArray copies only the bytes written.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataResponseMsg instance)
    {
      // Serializing to an array first gives the length for the varint prefix; for "hi" the output
      // is 04 0A 02 68 69.
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, (int)data.Length);
    }
  
  }
  
}

#endregion
#pragma warning restore 1591, 0612
