/*
 * Encodes and decodes a message with one optional UTF-8 string, UpdateUrl, in the protocol buffer
 * wire format as field 1 (key byte 0x0A). Each Deserialize overload either creates an instance or
 * fills a given one, and then runs one of two loops: one reads to the end of the stream, the other
 * stops at a byte limit. Serialize writes the field only when it is set, and ToBytes,
 * SerializeToBytes and SerializeLengthDelimited all go through it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Quabeto.Core.Protocol
{
	[global::System.Serializable]
	public class GetMobileStoreUpdateUrlResponseMsg : IProtoBuf
	{
        public GetMobileStoreUpdateUrlResponseMsg() {
        }
        public string UpdateUrl { get; set; }
		
		/// <summary>
		/// Decodes the buffer into this existing object and returns it, so a field absent from the
		/// buffer keeps its current value.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static GetMobileStoreUpdateUrlResponseMsg Deserialize(Stream stream)
		{
			var instance = new GetMobileStoreUpdateUrlResponseMsg();
			Deserialize(stream, instance);
			return instance;
		}

		public static GetMobileStoreUpdateUrlResponseMsg DeserializeLengthDelimited(Stream stream)
		{
			var instance = new GetMobileStoreUpdateUrlResponseMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetMobileStoreUpdateUrlResponseMsg DeserializeLength(Stream stream, int length)
		{
			var instance = new GetMobileStoreUpdateUrlResponseMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetMobileStoreUpdateUrlResponseMsg Deserialize(byte[] buffer)
		{
			var instance = new GetMobileStoreUpdateUrlResponseMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static GetMobileStoreUpdateUrlResponseMsg Deserialize(byte[] buffer, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte reports end of stream, so the whole rest of the stream is
		/// taken as one message. Key 10 is field 1 with wire type 2 (length-delimited), read as a
		/// string. If the field appears again, the later value overwrites the earlier one.
		/// </summary>
		public static GetMobileStoreUpdateUrlResponseMsg Deserialize(Stream stream, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					// Any other byte starts a full varint key. Unknown fields are skipped
					// according to their wire type, and field number 0 is rejected as corrupt
					// input.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						instance.UpdateUrl = ProtocolParser.ReadString(stream);
						continue;
				}
			}
			
			return instance;
		}

		public static GetMobileStoreUpdateUrlResponseMsg DeserializeLengthDelimited(Stream stream, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			// The body is preceded by its byte count as a varint, and that count then bounds the
			// read.
			var length = (long)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static GetMobileStoreUpdateUrlResponseMsg DeserializeLength(Stream stream, int length, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			// The stream must report Position. Reading stops exactly at the limit. Running out of
			// data first throws EndOfStreamException, and a field that ends past the limit throws
			// ProtocolBufferException.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						instance.UpdateUrl = ProtocolParser.ReadString(stream);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();
			// A null UpdateUrl writes nothing, so an unset message serializes to zero bytes.
			if (instance.UpdateUrl != null)
			{
				stream.WriteByte(0xa);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.UpdateUrl));
			}
			ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(GetMobileStoreUpdateUrlResponseMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, GetMobileStoreUpdateUrlResponseMsg instance)
		{
			// Serializing to a buffer first gives the length for the prefix. For example,
			// UpdateUrl "ab" gives the body 0A 02 61 62, which is four bytes, so 04 is written
			// ahead of it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}

}
