/*
 * Encodes and decodes a login request in the protocol buffer wire format. It has three required
 * UTF-8 strings and one 64-bit number: NameOrMail (field 1, key 0x0A), Language (field 2, key
 * 0x12), Password (field 3, key 0x1A) and AccountId (field 4, varint, key 0x20). Deserialize
 * overloads create or fill an instance, then read either to end of stream or up to a byte length.
 * Serialize checks the strings and writes all four fields in field order, and the byte-array and
 * length-prefixed helpers call it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Player
{
	[global::System.Serializable]
	public class LoginRequestMsg : IProtoBuf
	{
        public LoginRequestMsg() {
        }
        public string NameOrMail { get; set; }
        public string Language { get; set; }
        public string Password { get; set; }
        public long AccountId { get; set; }
		
		/// <summary>
		/// Decodes into this object and returns it. A field missing from the buffer keeps the value
		/// it already had.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static LoginRequestMsg Deserialize(Stream stream)
		{
			var instance = new LoginRequestMsg();
			Deserialize(stream, instance);
			return instance;
		}

		public static LoginRequestMsg DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LoginRequestMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LoginRequestMsg DeserializeLength(Stream stream, int length)
		{
			var instance = new LoginRequestMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LoginRequestMsg Deserialize(byte[] buffer)
		{
			var instance = new LoginRequestMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LoginRequestMsg Deserialize(byte[] buffer, LoginRequestMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the whole rest of the stream is treated as this
		/// message. Decoding does not check that the required strings were present, so absent ones
		/// stay null.
		/// </summary>
		public static LoginRequestMsg Deserialize(Stream stream, LoginRequestMsg instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// Keys 10, 18 and 26 are length-delimited strings for fields 1 to 3, and key 32 is
				// field 4 as a varint. A repeated field overwrites the earlier value. Other keys
				// are read in full and skipped, and field number 0 is rejected.
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						instance.NameOrMail = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Language = ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.Password = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						// The unsigned varint is reinterpreted as long, so a negative id written
						// as ten bytes reads back unchanged.
						instance.AccountId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}

		public static LoginRequestMsg DeserializeLengthDelimited(Stream stream, LoginRequestMsg instance)
		{
			var length = (long)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static LoginRequestMsg DeserializeLength(Stream stream, int length, LoginRequestMsg instance)
		{
			// The stream must support Position. The loop ends exactly at the limit. A stream that
			// ends early throws EndOfStreamException, and a field overrunning the limit throws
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
						instance.NameOrMail = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Language = ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.Password = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.AccountId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, LoginRequestMsg instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();
			// The three strings are checked in field order, each just before it is written. If
			// Language or Password is null, the earlier fields have already reached the stream
			// when the exception is thrown.
			if (instance.NameOrMail == null)
				throw new ArgumentNullException("NameOrMail", "Required by proto specification.");
			stream.WriteByte(0xa);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.NameOrMail));
			
			if (instance.Language == null)
				throw new ArgumentNullException("Language", "Required by proto specification.");
			stream.WriteByte(0x12);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Language));
			
			if (instance.Password == null)
				throw new ArgumentNullException("Password", "Required by proto specification.");
			stream.WriteByte(0x1a);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Password));
			
			// AccountId is always written, so 0 produces 20 00 and a negative id produces a
			// ten-byte varint after sign extension.
			stream.WriteByte(0x20);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AccountId);
			ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(LoginRequestMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, LoginRequestMsg instance)
		{
			// The message is serialized to memory first so that its byte count can be written as a
			// varint prefix before the body.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}

}
