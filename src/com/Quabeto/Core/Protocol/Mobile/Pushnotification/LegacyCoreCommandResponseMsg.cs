/*
 * Encodes and decodes a command reply in the protocol buffer wire format. It carries a required
 * name (field 1, key 0x0A), repeated string parameters (field 2, key 0x12) and an integer error
 * code (field 3, varint, key 0x18). Deserialize overloads create or reuse an instance, make sure
 * Params is a list, and then read either to end of stream or up to a byte length. Serialize writes
 * the name, then every parameter, then the error code, and the byte-array and length-prefixed
 * helpers wrap it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Com.Quabeto.Core.Protocol.Mobile.Pushnotification
{
	[global::System.Serializable]
	public class LegacyCoreCommandResponseMsg : IProtoBuf
	{
        public LegacyCoreCommandResponseMsg() {
        }
        public string CmdName { get; set; }
        public List<string> Params { get; set; }
        public int ErrorCode { get; set; }

		
		/// <summary>
		/// Decodes into this object and returns it. Parameters are appended to the existing list,
		/// and fields absent from the buffer keep their values.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static LegacyCoreCommandResponseMsg Deserialize(Stream stream)
		{
			var instance = new LegacyCoreCommandResponseMsg();
			Deserialize(stream, instance);
			return instance;
		}

		public static LegacyCoreCommandResponseMsg DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LegacyCoreCommandResponseMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LegacyCoreCommandResponseMsg DeserializeLength(Stream stream, int length)
		{
			var instance = new LegacyCoreCommandResponseMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LegacyCoreCommandResponseMsg Deserialize(byte[] buffer)
		{
			var instance = new LegacyCoreCommandResponseMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LegacyCoreCommandResponseMsg Deserialize(byte[] buffer, LegacyCoreCommandResponseMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LegacyCoreCommandResponseMsg Deserialize(Stream stream, LegacyCoreCommandResponseMsg instance)
		{
			// The list is created here so that each field-2 record can be added; with no
			// parameters it stays empty rather than null.
			if(instance.Params == null)
				instance.Params = new List<string>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// Keys 10 and 18 are length-delimited strings for fields 1 and 2. Key 24 is field
				// 3 with wire type 0 (varint). Any other value is decoded as a full key and
				// skipped, except that field number 0 throws.
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						instance.CmdName = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Params.Add(ProtocolParser.ReadString(stream));
						continue;
					// The 64-bit varint is truncated to int, which reverses the sign extension
					// used when writing. For example, ten bytes encoding 0xFFFFFFFFFFFFFFFF read
					// back as -1.
					case 24:
						instance.ErrorCode = (int) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}

		public static LegacyCoreCommandResponseMsg DeserializeLengthDelimited(Stream stream, LegacyCoreCommandResponseMsg instance)
		{
			if(instance.Params == null)
				instance.Params = new List<string>();
			var length = (long)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static LegacyCoreCommandResponseMsg DeserializeLength(Stream stream, int length, LegacyCoreCommandResponseMsg instance)
		{
			if(instance.Params == null)
				instance.Params = new List<string>();
			// Reading ends exactly at the limit. A stream that ends first throws
			// EndOfStreamException, and a field crossing the limit throws ProtocolBufferException.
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
						instance.CmdName = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Params.Add(ProtocolParser.ReadString(stream));
						continue;
					case 24:
						instance.ErrorCode = (int) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, LegacyCoreCommandResponseMsg instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();
			// A null CmdName throws before anything is written to the stream.
			if (instance.CmdName == null)
				throw new ArgumentNullException("CmdName", "Required by proto specification.");
			stream.WriteByte(0xa);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.CmdName));
			
			// Writes one 0x12 record per parameter, keeping list order. A null list writes no
			// records.
			if (instance.Params != null)
			{
				foreach (string ser_params in instance.Params)
				{
					stream.WriteByte(0x12);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(ser_params));
				}
			}
			
			
			// ErrorCode has no unset state, so it is always written, even when it is 0 (bytes 18
			// 00). Casting a negative int to ulong sign-extends it, so -1 takes a ten-byte varint.
			stream.WriteByte(0x18);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ErrorCode);
			ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(LegacyCoreCommandResponseMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, LegacyCoreCommandResponseMsg instance)
		{
			// Building the body first gives its exact length for the varint prefix that precedes
			// it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}

}
