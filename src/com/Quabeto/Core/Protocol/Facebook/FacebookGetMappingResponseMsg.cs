/*
 * Encodes and decodes a protocol-buffer response of six unsigned integers, ResponseCode, PlayerId,
 * InstanceId, NetworkId, GameId and ZoneId, as fields 1 to 6, plus two optional strings, Email and
 * Password, as fields 7 and 8. Decoding runs one key loop in three variants that differ only in
 * how the end of the message is found: end of stream, a varint length prefix, or a length given by
 * the caller. The byte-array overloads and ToObject run the end-of-stream variant over a
 * MemoryStream. Serialize writes every integer field but only the non-null strings, and
 * SerializeToBytes and SerializeLengthDelimited wrap it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ProtoBuf = SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Facebook
{
	[global::System.Serializable]
	public class FacebookGetMappingResponseMsg : ProtoBuf.IProtoBuf
	{
		public FacebookGetMappingResponseMsg()
		{
		}
		
		/// <summary>
		/// Integer fields default to 0 and stay 0 when their key is missing from the input, so a
		/// decoded 0 can't be told apart from an absent field.
		/// </summary>
		private uint _ResponseCode;
		public uint ResponseCode
		{
			get { return _ResponseCode; }
			set { _ResponseCode = value; }
		}
		private uint _PlayerId;
		public uint PlayerId
		{
			get { return _PlayerId; }
			set { _PlayerId = value; }
		}
		private uint _InstanceId;
		public uint InstanceId
		{
			get { return _InstanceId; }
			set { _InstanceId = value; }
		}
		private uint _NetworkId;
		public uint NetworkId
		{
			get { return _NetworkId; }
			set { _NetworkId = value; }
		}
		private uint _GameId;
		public uint GameId
		{
			get { return _GameId; }
			set { _GameId = value; }
		}
		private uint _ZoneId;
		public uint ZoneId
		{
			get { return _ZoneId; }
			set { _ZoneId = value; }
		}
		/// <summary>
		/// Email and Password stay null after decoding unless their keys appear. Serialize checks
		/// for that null to leave them out.
		/// </summary>
		private string _Email;
		public string Email
		{
			get { return _Email; }
			set { _Email = value; }
		}
		private string _Password;
		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}

		/// <summary>
		/// Decodes into this object, so integer and string fields not present in buffer keep their
		/// current values.
		/// </summary>
		public ProtoBuf.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FacebookGetMappingResponseMsg Deserialize(Stream stream)
		{
			FacebookGetMappingResponseMsg instance = new FacebookGetMappingResponseMsg();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static FacebookGetMappingResponseMsg DeserializeLengthDelimited(Stream stream)
		{
			FacebookGetMappingResponseMsg instance = new FacebookGetMappingResponseMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static FacebookGetMappingResponseMsg DeserializeLength(Stream stream, int length)
		{
			FacebookGetMappingResponseMsg instance = new FacebookGetMappingResponseMsg();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static FacebookGetMappingResponseMsg Deserialize(byte[] buffer)
		{
			FacebookGetMappingResponseMsg instance = new FacebookGetMappingResponseMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static FacebookGetMappingResponseMsg Deserialize(byte[] buffer, FacebookGetMappingResponseMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so any bytes after the message would be parsed as more
		/// fields of it.
		/// </summary>
		public static FacebookGetMappingResponseMsg Deserialize(Stream stream, FacebookGetMappingResponseMsg instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
				// Bytes 8 through 48, in steps of 8, are fields 1 to 6 with wire type 0, each
				// followed by a varint. 58 and 66 are fields 7 and 8 with wire type 2, each a
				// length-prefixed string.
				case 8:
					// ReadUInt32 decodes a varint, so a value of 300 arrives as the two bytes 0xAC
					// 0x02.
					instance.ResponseCode = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 16:
					instance.PlayerId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 24:
					instance.InstanceId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 32:
					instance.NetworkId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 40:
					instance.GameId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 48:
					instance.ZoneId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 58:
					instance.Email = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 66:
					instance.Password = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				}

				// Keys not matched above are decoded in full and then skipped by wire type. This
				// includes fields above 15, whose keys need two bytes.
				var key = ProtoBuf.ProtocolParser.ReadKey((byte)keyByte, stream);

				var fieldId = key.Field;
				if (fieldId == 0)
					throw new ProtoBuf.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtoBuf.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FacebookGetMappingResponseMsg DeserializeLengthDelimited(Stream stream, FacebookGetMappingResponseMsg instance)
		{
			// The end offset is the prefix value plus Position right after the prefix, so the
			// prefix's own bytes aren't counted in the length.
			long length = (long)ProtoBuf.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			
			while (true)
			{
				// Stops only when Position hits the end exactly. Passing it throws, and reaching
				// end of stream first throws EndOfStreamException.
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
				case 8:
					instance.ResponseCode = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 16:
					instance.PlayerId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 24:
					instance.InstanceId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 32:
					instance.NetworkId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 40:
					instance.GameId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 48:
					instance.ZoneId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 58:
					instance.Email = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 66:
					instance.Password = ProtoBuf.ProtocolParser.ReadString(stream);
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

		public static FacebookGetMappingResponseMsg DeserializeLength(Stream stream, int length, FacebookGetMappingResponseMsg instance)
		{
			// The limit counts length bytes from where the stream stands now. A length of 0
			// returns at once with the instance unchanged.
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
				case 8:
					instance.ResponseCode = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 16:
					instance.PlayerId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 24:
					instance.InstanceId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 32:
					instance.NetworkId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 40:
					instance.GameId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 48:
					instance.ZoneId = ProtoBuf.ProtocolParser.ReadUInt32(stream);
					continue;
				case 58:
					instance.Email = ProtoBuf.ProtocolParser.ReadString(stream);
					continue;
				case 66:
					instance.Password = ProtoBuf.ProtocolParser.ReadString(stream);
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
		
		/// <summary>
		/// The six integer fields are written every time, even when 0. A response with every value
		/// 0 therefore still takes 12 bytes: one key byte and one varint byte for each field.
		/// </summary>
		public static void Serialize(Stream stream, FacebookGetMappingResponseMsg instance)
		{
			var msTemp = ProtoBuf.ProtocolParser.Stack.Pop();
			stream.WriteByte((byte)8);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.ResponseCode);
				
			stream.WriteByte((byte)16);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.PlayerId);
				
			stream.WriteByte((byte)24);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.InstanceId);
				
			stream.WriteByte((byte)32);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.NetworkId);
				
			stream.WriteByte((byte)40);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.GameId);
				
			stream.WriteByte((byte)48);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, instance.ZoneId);
			// A null string omits the field entirely, and decoding that output then leaves the
			// property null.
			if (instance.Email != null)
			{
				stream.WriteByte((byte)58);
				// Text is sent as its UTF-8 bytes, so each non-ASCII character adds more than one
				// byte to the length.
				ProtoBuf.ProtocolParser.WriteBytes(stream,  Encoding.UTF8.GetBytes(instance.Email));
			}
			if (instance.Password != null)
			{
				stream.WriteByte((byte)66);
				ProtoBuf.ProtocolParser.WriteBytes(stream,  Encoding.UTF8.GetBytes(instance.Password));
			}
			ProtoBuf.ProtocolParser.Stack.Push(msTemp);
		}

		public static byte[] SerializeToBytes(FacebookGetMappingResponseMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Builds the whole body in memory before writing anything, because the varint length
		/// prefix must come first. DeserializeLengthDelimited expects exactly this layout.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, FacebookGetMappingResponseMsg instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtoBuf.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
