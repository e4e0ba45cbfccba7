/*
 * Encodes and decodes a command message in the protocol buffer wire format. It holds a required
 * name string (field 1, key byte 0x0A) and a repeated list of string parameters (field 2, key byte
 * 0x12). The Deserialize overloads either build a new instance or fill a given one, and each ends
 * in a loop that reads either to end of stream or up to a byte length. Params is created as an
 * empty list before decoding so that each field-2 record can be appended to it. Serialize is the
 * single writer behind the byte-array and length-prefixed helpers.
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
	public class LegacyCoreCommandRequestMsg : IProtoBuf
	{
        public LegacyCoreCommandRequestMsg() {
        }
        public string CmdName { get; set; }
        public List<string> Params { get; set; }
		
		/// <summary>
		/// Fills this object from the buffer. Any parameters found are appended to those already in
		/// Params rather than replacing them.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static LegacyCoreCommandRequestMsg Deserialize(Stream stream)
		{
			var instance = new LegacyCoreCommandRequestMsg();
			Deserialize(stream, instance);
			return instance;
		}

		public static LegacyCoreCommandRequestMsg DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LegacyCoreCommandRequestMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LegacyCoreCommandRequestMsg DeserializeLength(Stream stream, int length)
		{
			var instance = new LegacyCoreCommandRequestMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LegacyCoreCommandRequestMsg Deserialize(byte[] buffer)
		{
			var instance = new LegacyCoreCommandRequestMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LegacyCoreCommandRequestMsg Deserialize(byte[] buffer, LegacyCoreCommandRequestMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LegacyCoreCommandRequestMsg Deserialize(Stream stream, LegacyCoreCommandRequestMsg instance)
		{
			// Params must exist before the loop because each field-2 record is added to it. A
			// message with no parameters therefore leaves an empty list, not null.
			if(instance.Params == null)
				instance.Params = new List<string>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// Key 10 is field 1 and key 18 is field 2, both length-delimited strings. A
				// repeated field 1 leaves the last name, while two field-2 records give two list
				// entries in stream order. Other keys are decoded in full and skipped, and field
				// number 0 is rejected.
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
				}
			}
			
			return instance;
		}

		public static LegacyCoreCommandRequestMsg DeserializeLengthDelimited(Stream stream, LegacyCoreCommandRequestMsg instance)
		{
			if(instance.Params == null)
				instance.Params = new List<string>();
			var length = (long)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static LegacyCoreCommandRequestMsg DeserializeLength(Stream stream, int length, LegacyCoreCommandRequestMsg instance)
		{
			if(instance.Params == null)
				instance.Params = new List<string>();
			// Stops exactly at Position plus length. If the stream ends early,
			// EndOfStreamException is thrown, and a field running past the limit throws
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
						instance.CmdName = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Params.Add(ProtocolParser.ReadString(stream));
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, LegacyCoreCommandRequestMsg instance)
		{
			var msField1 = ProtocolParser.Stack.Pop();
			// CmdName is required, so a null value throws before any byte of the message is
			// written.
			if (instance.CmdName == null)
				throw new ArgumentNullException("CmdName", "Required by proto specification.");
			stream.WriteByte(0xa);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.CmdName));
			
			// Each parameter becomes its own field-2 record, so ["a","b"] writes 12 01 61 12 01
			// 62. A null or empty list writes nothing.
			if (instance.Params != null)
			{
				foreach (string ser_params in instance.Params)
				{
					stream.WriteByte(0x12);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(ser_params));
				}
			}
			
			ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(LegacyCoreCommandRequestMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, LegacyCoreCommandRequestMsg instance)
		{
			// The body is built in memory first so that its length can be written as a varint
			// prefix ahead of it.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}

}
