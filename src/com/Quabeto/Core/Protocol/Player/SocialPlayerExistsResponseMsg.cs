/*
 * Encodes and decodes a two-field protocol-buffers message: two unsigned 32-bit values,
 * ResponseCode as field 1 and Name as field 2, both as varints. Decoding ends in one of two loops.
 * Deserialize reads key bytes until the stream ends, and DeserializeLength stops at a byte limit;
 * the length-delimited variants first read a varint size and then call DeserializeLength. Encoding
 * goes the other way: Serialize writes both fields, SerializeToBytes wraps it in a memory stream,
 * and SerializeLengthDelimited puts that buffer's size in front of it.
 */
namespace Com.Quabeto.Core.Protocol.Player
{
    [global::System.Serializable]
    public class SocialPlayerExistsResponseMsg : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public SocialPlayerExistsResponseMsg()
        {

        }
    
        /// <summary>
        /// Field 1, wire type varint. A decode sets it only when key byte 8 appears, so an instance
        /// that was passed in keeps its old value otherwise.
        /// </summary>
        public uint ResponseCode {get; set; }
    
        public uint Name {get; set; }
    
        /// <summary>
        /// Decodes the buffer into this same object, not a new one, and returns it, so any field
        /// missing from the buffer keeps its current value.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        
        public static SocialPlayerExistsResponseMsg Deserialize(global::System.IO.Stream stream)
        {
            SocialPlayerExistsResponseMsg instance = new SocialPlayerExistsResponseMsg();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static SocialPlayerExistsResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            SocialPlayerExistsResponseMsg instance = new SocialPlayerExistsResponseMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static SocialPlayerExistsResponseMsg DeserializeLength(global::System.IO.Stream stream, int length)
        {
            SocialPlayerExistsResponseMsg instance = new SocialPlayerExistsResponseMsg();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static SocialPlayerExistsResponseMsg Deserialize(byte[] buffer)
        {
            SocialPlayerExistsResponseMsg instance = new SocialPlayerExistsResponseMsg();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static SocialPlayerExistsResponseMsg Deserialize(byte[] buffer, SocialPlayerExistsResponseMsg instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1, so it consumes everything left in the stream, and an
        /// empty stream leaves the instance unchanged. If a field appears twice, the later value
        /// overwrites the earlier one.
        /// </summary>
        public static SocialPlayerExistsResponseMsg Deserialize(global::System.IO.Stream stream, SocialPlayerExistsResponseMsg instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                
                // Fast path on the raw first key byte. 8 is field 1 with wire type 0 (1 << 3 | 0),
                // and 16 is field 2 with wire type 0; for example, bytes 08 AC 02 set ResponseCode
                // to 300.
                switch (keyByte)
                {
                    case 8:
                        
                        instance.ResponseCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 16:
                        
                        instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        continue;
                    
                }
                

                // Any other byte starts a key that may span several varint bytes. ReadKey decodes
                // the whole key, SkipKey then skips its value by wire type, and so unknown fields
                // are ignored.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }

        public static SocialPlayerExistsResponseMsg DeserializeLengthDelimited(global::System.IO.Stream stream, SocialPlayerExistsResponseMsg instance)
        {
            // The prefix is a varint byte count, for example 04 for a four-byte body, and it is
            // cast to int before the bounded parse.
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, (int)length, instance);
        }

        public static SocialPlayerExistsResponseMsg DeserializeLength(global::System.IO.Stream stream, int length, SocialPlayerExistsResponseMsg instance)
        {
            // limit is an absolute stream position, so the stream must report Position, and the
            // loop ends exactly when Position reaches limit.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    // Landing past limit means a field crossed the boundary, and that case throws
                    // instead of returning.
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Unlike the unbounded Deserialize, running out of bytes before limit is an error,
                // since the length prefix promised more bytes.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 8:
                        
                        instance.ResponseCode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        continue;
                    case 16:
                        
                        instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        continue;
                    
                }
                

                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }
        

        public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }
        
        /// <summary>
        /// Always writes both fields, zeros included: ResponseCode 1 and Name 0 give 08 01 10 00,
        /// with the same key bytes the decode loops match on.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, SocialPlayerExistsResponseMsg instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.ResponseCode);
        
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Name);
            
            // Puts back the item taken from ProtocolParser.Stack at the start, so the shared stack
            // has the same count after a normal return.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
    
        public static byte[] SerializeToBytes(SocialPlayerExistsResponseMsg instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Serializes to a buffer first so the byte count is known up front, then writes that count
        /// as a varint before the body. A four-byte body becomes 04 followed by those four bytes,
        /// which is what DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, SocialPlayerExistsResponseMsg instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
    }
}
