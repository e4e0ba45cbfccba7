/*
 * Encodes and decodes a protocol-buffer message of three required strings, FacebookAppId,
 * FacebookId and FacebookToken, as fields 1, 2 and 3. The Deserialize overloads differ only in
 * where the message ends. The plain stream form reads until end of stream, the length-delimited
 * form first reads a varint byte count, and DeserializeLength takes the count from the caller. The
 * byte-array forms and ToObject wrap a MemoryStream around the plain form. Serialize writes the
 * fields, and SerializeToBytes and SerializeLengthDelimited build on it. The properties do no
 * validation; a null is rejected only at serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ProtoBuf = SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Facebook
{
	[global::System.Serializable]
	public class FacebookGetMappingRequestMsg : ProtoBuf.IProtoBuf
	{
		public FacebookGetMappingRequestMsg()
		{
		}
		
		private string _FacebookAppId;
		public string FacebookAppId
		{
			get { return _FacebookAppId; }
			set { _FacebookAppId = value; }
		}
		private string _FacebookId;
		public string FacebookId
		{
			get { return _FacebookId; }
			set { _FacebookId = value; }
		}
		private string _FacebookToken;
		public string FacebookToken
		{
			get { return _FacebookToken; }
			set { _FacebookToken = value; }
		}

		/// <summary>
		/// Fills this same instance rather than a new one, so any field absent from buffer keeps
		/// the value it had before the call.
		/// </summary>
		public ProtoBuf.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FacebookGetMappingRequestMsg Deserialize(Stream stream)
		{
			FacebookGetMappingRequestMsg instance = new FacebookGetMappingRequestMsg();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static FacebookGetMappingRequestMsg DeserializeLengthDelimited(Stream stream)
		{
			FacebookGetMappingRequestMsg instance = new FacebookGetMappingRequestMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static FacebookGetMappingRequestMsg DeserializeLength(Stream stream, int length)
		{
			FacebookGetMappingRequestMsg instance = new FacebookGetMappingRequestMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static FacebookGetMappingRequestMsg Deserialize(byte[] buffer)
		{
			FacebookGetMappingRequestMsg instance = new FacebookGetMappingRequestMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static FacebookGetMappingRequestMsg Deserialize(byte[] buffer, FacebookGetMappingRequestMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads key/value pairs until ReadByte returns -1, so the whole rest of the stream is
		/// taken as one message. A field seen twice ends with its last value.
		/// </summary>
		public static FacebookGetMappingRequestMsg Deserialize(Stream stream, FacebookGetMappingRequestMsg instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
				// Key byte 10 is (field 1 << 3) | wire type 2, a length-delimited value; 18 and 26
				// are fields 2 and 3 built the same way. Matching the single byte skips decoding a
				// varint key for the known fields.
				case 10:
					instance.FacebookAppId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.FacebookId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.FacebookToken = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				}

				// Any other byte starts a key that may span several varint bytes. ReadKey finishes
				// decoding it from keyByte and the stream, so SkipKey can step over the unknown
				// field's value by its wire type.
				var key = ProtoBuf.ProtocolParser.ReadKey((byte)keyByte, stream);

				var fieldId = key.Field;
				// Field number 0 never appears in valid protobuf, so seeing it means the read has
				// lost its place in the data.
				if (fieldId == 0)
					throw new ProtoBuf.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtoBuf.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FacebookGetMappingRequestMsg DeserializeLengthDelimited(Stream stream, FacebookGetMappingRequestMsg instance)
		{
			// The prefix is read first, and the end offset is taken from Position after it. For
			// example, if reading a prefix of 7 leaves Position at 1, the end is 8. The stream
			// must support Position.
			long length = (long)ProtoBuf.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			
			while (true)
			{
				// Landing exactly on the end stops the loop, and overshooting means a value ran
				// past the declared length, which throws. Running out of bytes before the end
				// throws EndOfStreamException instead of stopping quietly as the plain overload
				// does.
				if (stream.Position >= length)
					if (stream.Position == length)
						break;
					else
						throw new ProtoBuf.ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				case 10:
					instance.FacebookAppId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.FacebookId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.FacebookToken = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				}

				var key = ProtoBuf.ProtocolParser.ReadKey((byte)keyByte, stream);

				var fieldId = key.Field;
				if (fieldId == 0)
					throw new ProtoBuf.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtoBuf.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FacebookGetMappingRequestMsg DeserializeLength(Stream stream, int length, FacebookGetMappingRequestMsg instance)
		{
			// Same bounded loop as the length-delimited form, but the byte count comes from the
			// caller and is counted from the current Position.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtoBuf.ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				case 10:
					instance.FacebookAppId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 18:
					instance.FacebookId = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.FacebookToken = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				}

				var key = ProtoBuf.ProtocolParser.ReadKey((byte)keyByte, stream);

				var fieldId = key.Field;
				if (fieldId == 0)
					throw new ProtoBuf.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtoBuf.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, FacebookGetMappingRequestMsg instance)
		{
			var msTemp = ProtoBuf.ProtocolParser.Stack.Pop();
			// Each required string throws ArgumentNullException when null. Because fields are
			// written in order, a null FacebookToken throws after fields 1 and 2 are already in
			// stream.
			if (instance.FacebookAppId == null)
				throw new ArgumentNullException("FacebookAppId", "Required by proto specification.");
			stream.WriteByte((byte)10);
			// The string goes out as its UTF-8 bytes through WriteBytes, in the form that
			// ReadString reads back.
			ProtoBuf.ProtocolParser.WriteBytes(stream,  Encoding.UTF8.GetBytes(instance.FacebookAppId));
				
			if (instance.FacebookId == null)
				throw new ArgumentNullException("FacebookId", "Required by proto specification.");
			stream.WriteByte((byte)18);
			ProtoBuf.ProtocolParser.WriteBytes(stream,  Encoding.UTF8.GetBytes(instance.FacebookId));
				
			if (instance.FacebookToken == null)
				throw new ArgumentNullException("FacebookToken", "Required by proto specification.");
			stream.WriteByte((byte)26);
			ProtoBuf.ProtocolParser.WriteBytes(stream,  Encoding.UTF8.GetBytes(instance.FacebookToken));
				
			ProtoBuf.ProtocolParser.Stack.Push(msTemp);
		}

		/// <summary>
		/// Returns a fresh array holding exactly the bytes Serialize wrote. Any exception from a
		/// null required field propagates out of the using block.
		/// </summary>
		public static byte[] SerializeToBytes(FacebookGetMappingRequestMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes into a buffer first so the length is known, then writes that length as a
		/// varint prefix followed by the body. A 20-byte body goes out as byte 20 and then the 20
		/// bytes, the layout DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, FacebookGetMappingRequestMsg instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
