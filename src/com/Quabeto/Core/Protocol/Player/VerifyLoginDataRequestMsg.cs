/*
 * Encodes and decodes a protocol-buffers message carrying two UTF-8 strings, NameOrMail as field 1
 * and Password as field 2, each written as a length-prefixed run of bytes. Decoding goes through
 * either Deserialize, which reads key bytes until the stream ends, or DeserializeLength, which
 * stops at a byte limit. The other decode overloads only create an instance, wrap a byte array in
 * a memory stream, or read a varint length prefix before handing off. Serialize requires both
 * strings to be non-null, and SerializeToBytes and SerializeLengthDelimited build on it, while
 * decoding never checks that both fields were present.
 */
namespace Com.Quabeto.Core.Protocol.Player
{
    [global::System.Serializable]
    public class VerifyLoginDataRequestMsg : SilentOrbit.ProtocolBuffers.IProtoBuf
    {
        public VerifyLoginDataRequestMsg()
        {

        }
    
        /// <summary>
        /// Field 1, wire type 2. It stays null after decoding if key byte 10 never appears, even
        /// though Serialize refuses a null value.
        /// </summary>
        public string NameOrMail {get; set; }
    
        public string Password {get; set; }
    
        /// <summary>
        /// Fills this object from the buffer in place and returns it, keeping the current value of
        /// any field the buffer lacks.
        /// </summary>
        public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }
        
        public static VerifyLoginDataRequestMsg Deserialize(global::System.IO.Stream stream)
        {
            VerifyLoginDataRequestMsg instance = new VerifyLoginDataRequestMsg();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static VerifyLoginDataRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            VerifyLoginDataRequestMsg instance = new VerifyLoginDataRequestMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static VerifyLoginDataRequestMsg DeserializeLength(global::System.IO.Stream stream, int length)
        {
            VerifyLoginDataRequestMsg instance = new VerifyLoginDataRequestMsg();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static VerifyLoginDataRequestMsg Deserialize(byte[] buffer)
        {
            VerifyLoginDataRequestMsg instance = new VerifyLoginDataRequestMsg();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static VerifyLoginDataRequestMsg Deserialize(byte[] buffer, VerifyLoginDataRequestMsg instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Consumes the rest of the stream. For any field seen again, the later string replaces the
        /// earlier one.
        /// </summary>
        public static VerifyLoginDataRequestMsg Deserialize(global::System.IO.Stream stream, VerifyLoginDataRequestMsg instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                
                // 10 is field 1 with wire type 2 (1 << 3 | 2), and 18 is field 2 with wire type 2.
                // Each is followed by a varint length and that many UTF-8 bytes; for example, 0A
                // 02 61 62 gives NameOrMail "ab".
                switch (keyByte)
                {
                    case 10:
                        
                        instance.NameOrMail = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        
                        instance.Password = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    
                }
                

                // Other keys, including multi-byte ones, are decoded whole and their values
                // skipped according to wire type. Field number 0 is not a valid protobuf field, so
                // it aborts the parse.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }

        public static VerifyLoginDataRequestMsg DeserializeLengthDelimited(global::System.IO.Stream stream, VerifyLoginDataRequestMsg instance)
        {
            // Reads the varint byte count of the message body, which is cast to int for the
            // bounded parse.
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, (int)length, instance);
        }

        public static VerifyLoginDataRequestMsg DeserializeLength(global::System.IO.Stream stream, int length, VerifyLoginDataRequestMsg instance)
        {
            // limit is an absolute stream position, so the stream must support Position. A string
            // whose bytes run past limit makes the check below throw on the next pass.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // A stream that ends before limit is an error here, whereas the unbounded loop
                // treats end of stream as normal completion.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                    case 10:
                        
                        instance.NameOrMail = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 18:
                        
                        instance.Password = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
        /// The field order on the wire is fixed: NameOrMail first, then Password.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, VerifyLoginDataRequestMsg instance)
        {
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // Null is rejected, but an empty string is written as 0A 00.
            if(instance.NameOrMail == null)
                throw new global::System.ArgumentNullException("NameOrMail", "Required by proto specification.");
            stream.WriteByte(10);
            // WriteBytes emits the UTF-8 byte count as a varint before the bytes, so the length
            // counts bytes, not characters, and non-ASCII text takes more bytes than it has
            // characters.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.NameOrMail));
        
            // This check runs after NameOrMail's bytes are already on the stream, so a throw here
            // leaves those bytes written.
            if(instance.Password == null)
                throw new global::System.ArgumentNullException("Password", "Required by proto specification.");
            stream.WriteByte(18);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Password));
            
            // Returns the item popped from ProtocolParser.Stack at the start, keeping the shared
            // stack's count unchanged after a normal return.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
    
        public static byte[] SerializeToBytes(VerifyLoginDataRequestMsg instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Builds the body in memory first so its length can go in front of it as a varint,
        /// matching what DeserializeLengthDelimited reads. Any ArgumentNullException from Serialize
        /// is thrown before anything reaches stream.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, VerifyLoginDataRequestMsg instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
    }
}
