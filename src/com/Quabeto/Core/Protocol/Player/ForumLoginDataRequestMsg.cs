/*
 * Models a message with no fields: reading consumes and discards whatever fields the input holds,
 * and writing produces no bytes. The three read paths differ only in where they stop: at end of
 * stream, at a varint length prefix, or at a length the caller gives. Each of them rejects a key
 * whose field number is 0. SerializeLengthDelimited wraps the empty body with a zero length, which
 * DeserializeLengthDelimited reads back as an immediate stop.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
namespace Com.Quabeto.Core.Protocol.Player {
  [global::System.Serializable]
  public class ForumLoginDataRequestMsg : pb::IProtoBuf
  {

    public ForumLoginDataRequestMsg() {}


    public pb::IProtoBuf ToObject (byte[] buffer)
    {
      // Returns this same instance. With no fields there is nothing to change, but the buffer is
      // still scanned, so malformed keys throw.
      return Deserialize (buffer, this);
    }

    /// <summary>
    /// Deserialize the message
    /// </summary>
    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg Deserialize(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg();
      Deserialize(stream, instance);
      return instance;
    }


    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg Deserialize(byte[] buffer)
    {
      var instance = new Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg Deserialize(byte[] buffer, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg Deserialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      // Reads until ReadByte returns -1, so any data left in the stream is taken as part of this
      // message and skipped.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // With no known fields, every key is decoded in full (it may span several bytes, starting
        // with keyByte) and its value is skipped by wire type, so input that carries fields is
        // still accepted.
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        // A field number of 0 cannot appear in valid input, so it is treated as a misaligned or
        // corrupt stream.
        if (key.Field == 0)
          throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
       }
     return instance;
   }



    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      // The limit is measured from the position after the varint prefix, so the stream must report
      // Position. A prefix of 0, as written by SerializeLengthDelimited, ends the loop on its
      // first check.
      long limit = pb::ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Reaching the limit exactly ends the message; going past it means a skipped value overran
        // the declared length, which is rejected.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
              break;
          else throw new pb::ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the message was cut short.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
       }
     return instance;
    }

    public static Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg DeserializeLength(global::System.IO.Stream stream, int length, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      // Same bounded loop, but with the byte count given by the caller.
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
        var key = pb::ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new pb:: ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        pb::ProtocolParser.SkipKey(stream, key);
       }
     return instance;
    }


    /// <summary>
    /// Always yields an empty array, since Serialize writes nothing for this message.
    /// </summary>
    public byte[] ToBytes() { return SerializeToBytes(this); }

    /// <summary>
    /// Serialize the instance into the stream
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      //Pop the Stack again since we are using the stream directly for speed
      global::System.IO.MemoryStream msField0Stack = pb::ProtocolParser.Stack.Pop();

      //Return the stack
      pb::ProtocolParser.Stack.Push(msField0Stack);
      return;
    }
    public static byte[] SerializeToBytes(Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        // An empty message gives a zero-length array here.
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Quabeto.Core.Protocol.Player.ForumLoginDataRequestMsg instance)
    {
      // data is empty, so this writes the single byte 00 as the length prefix, followed by no
      // body.
      var data = SerializeToBytes(instance);
      pb::ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, (int)data.Length);
    }
  
  }
  
}

#endregion
#pragma warning restore 1591, 0612
