/*
 * Encodes and decodes a protocol-buffer message carrying three required strings, FacebookAppId,
 * FacebookId and FacebookToken, as fields 1 to 3. This is the same wire layout as
 * FacebookGetMappingRequestMsg, so the bytes alone don't tell the two apart. All decoding runs one
 * key loop that stops at end of stream, at the end set by a varint length prefix, or after a byte
 * count from the caller. The byte-array overloads and ToObject feed that loop through a
 * MemoryStream. Serialize requires all three strings to be non-null, and the byte-array and
 * length-delimited writers build on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ProtoBuf = SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Facebook
{
	[global::System.Serializable]
	public class FacebookSetMappingRequestMsg : ProtoBuf.IProtoBuf
	{
		public FacebookSetMappingRequestMsg()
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
		/// Reuses this instance, so values already set survive when buffer lacks their field.
		/// </summary>
		public ProtoBuf.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FacebookSetMappingRequestMsg Deserialize(Stream stream)
		{
			FacebookSetMappingRequestMsg instance = new FacebookSetMappingRequestMsg();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static FacebookSetMappingRequestMsg DeserializeLengthDelimited(Stream stream)
		{
			FacebookSetMappingRequestMsg instance = new FacebookSetMappingRequestMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static FacebookSetMappingRequestMsg DeserializeLength(Stream stream, int length)
		{
			FacebookSetMappingRequestMsg instance = new FacebookSetMappingRequestMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static FacebookSetMappingRequestMsg Deserialize(byte[] buffer)
		{
			FacebookSetMappingRequestMsg instance = new FacebookSetMappingRequestMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static FacebookSetMappingRequestMsg Deserialize(byte[] buffer, FacebookSetMappingRequestMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Stops quietly at end of stream and treats everything remaining as this message. A
		/// repeated field keeps the last value read.
		/// </summary>
		public static FacebookSetMappingRequestMsg Deserialize(Stream stream, FacebookSetMappingRequestMsg instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
				// 10, 18 and 26 are the one-byte keys for fields 1, 2 and 3 with wire type 2
				// (length-delimited). Each is the field number shifted left 3 bits, plus 2.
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

				// Unknown keys are decoded in full and rejected if they name field 0. Otherwise
				// their values are skipped, so extra fields in the input don't stop the read.
				var key = ProtoBuf.ProtocolParser.ReadKey((byte)keyByte, stream);

				var fieldId = key.Field;
				if (fieldId == 0)
					throw new ProtoBuf.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtoBuf.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FacebookSetMappingRequestMsg DeserializeLengthDelimited(Stream stream, FacebookSetMappingRequestMsg instance)
		{
			// For example, if the stream is at Position 0 and holds a prefix of 9, Position is 1
			// after the read, so the message must end exactly at offset 10.
			long length = (long)ProtoBuf.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			
			while (true)
			{
				// Equal means the message is done. Greater means a value ran past the prefix, and
				// the message is rejected.
				if (stream.Position >= length)
					if (stream.Position == length)
						break;
					else
						throw new ProtoBuf.ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				// Inside a bounded message, end of stream is an error, unlike the normal stop used
				// by the unbounded Deserialize.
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

		public static FacebookSetMappingRequestMsg DeserializeLength(Stream stream, int length, FacebookSetMappingRequestMsg instance)
		{
			// The bound is taken from the current Position, so the caller must already have
			// consumed any key or length bytes before calling.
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
		
		public static void Serialize(Stream stream, FacebookSetMappingRequestMsg instance)
		{
			var msTemp = ProtoBuf.ProtocolParser.Stack.Pop();
			// Each null check runs just before that field's bytes are written, so a later null
			// throws with the earlier fields already in stream.
			if (instance.FacebookAppId == null)
				throw new ArgumentNullException("FacebookAppId", "Required by proto specification.");
			stream.WriteByte((byte)10);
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
		/// Serializes into its own MemoryStream and returns that stream's contents via ToArray.
		/// </summary>
		public static byte[] SerializeToBytes(FacebookSetMappingRequestMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The prefix is the body's byte count as a varint, so a 200-byte body is preceded by the
		/// two bytes 0xC8 0x01.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, FacebookSetMappingRequestMsg instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
