// The payment messages the core payment service exchanges with the game server (commands
// 1012-1015 by default, see Core.Payment.NetworkSettings). Protobuf fields:
//   PaymentPackageListRequestMsg    1 store (string), 2 packageName (string)
//   PaymentPackageListResponseMsg   1 errorCode (int32), 2 packageListJson (string)
//   VerifyPaymentReceiptRequestMsg  1 store (string), 2 receipt (string)
//   VerifyPaymentReceiptResponseMsg 1 responseCode (int32, 0 = verified), 2 phpResponse (string)
//   OpenTransactionListRequestMsg   1 store (string)
//   OpenTransactionListResponseMsg  1 transactions (repeated string)
//   FinishTransactionRequestMsg     1 store (string), 2 transactionId (string)
using System.Collections.Generic;
using System.IO;
using Core.Payment;
using SilentOrbit.ProtocolBuffers;

namespace Com.Quabeto.Core.Protocol.Payment.Mobile
{
	/// <summary>
	/// Field-level helpers shared by the payment messages.
	/// </summary>
	internal static class PaymentWire
	{
		/// <summary>
		/// Called once per field with its decoded key; it must read or skip that field's value,
		/// because Read takes the next byte as the start of the next key.
		/// </summary>
		public delegate void FieldReader(Key key, Stream stream);

		/// <summary>
		/// An empty buffer calls onField zero times, leaving every property of the message at its
		/// default.
		/// </summary>
		public static void Read(byte[] buffer, FieldReader onField)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				int first;
				// ReadByte gives -1 only at the end of the stream, the only normal way out of the
				// loop.
				while ((first = stream.ReadByte()) != -1)
				{
					// The byte already taken is passed in as the key's first byte, so the key
					// varint is read from its start.
					Key key = ProtocolParser.ReadKey((byte)first, stream);
					// Protocol buffers do not allow field number 0, so the input is treated as
					// corrupt.
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0");
					onField(key, stream);
				}
			}
		}

		public static void WriteString(Stream stream, uint field, string value)
		{
			// A null value leaves the field out entirely, so the reader keeps its property at
			// null.
			if (value == null)
				return;
			ProtocolParser.WriteKey(stream, new Key(field, Wire.LengthDelimited));
			ProtocolParser.WriteString(stream, value);
		}

		public static void WriteInt32(Stream stream, uint field, int value)
		{
			// The field is written even when the value is 0.
			ProtocolParser.WriteKey(stream, new Key(field, Wire.Varint));
			// Going through long sign-extends negatives to 64 bits as protobuf int32 requires: -1
			// becomes 0xFFFFFFFFFFFFFFFF, ten varint bytes.
			ProtocolParser.WriteUInt64(stream, (ulong)(long)value);
		}

		public static int ReadInt32(Stream stream)
		{
			// Keeping only the low 32 bits turns the ten-byte form back into the negative value,
			// 0xFFFFFFFFFFFFFFFF giving -1.
			return (int)ProtocolParser.ReadUInt64(stream);
		}
	}

	public class VerifyPaymentReceiptRequestMsg : IVPPRequest
	{
		public string Store { get; set; }

		public string Receipt { get; set; }

		/// <summary>
		/// ToObject fills this instance in place and returns it, so fields absent from the buffer
		/// keep whatever the instance held.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				// A known field number with an unexpected wire type is skipped like an unknown
				// field instead of being misread.
				if (key.Field == 1 && key.WireType == Wire.LengthDelimited) Store = ProtocolParser.ReadString(s);
				else if (key.Field == 2 && key.WireType == Wire.LengthDelimited) Receipt = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				PaymentWire.WriteString(s, 1, Store);
				PaymentWire.WriteString(s, 2, Receipt);
				return s.ToArray();
			}
		}
	}

	public class VerifyPaymentReceiptResponseMsg : IVPPResponse
	{
		public int ResponseCode { get; set; }

		public string PHPResponse { get; set; }

		public static VerifyPaymentReceiptResponseMsg Deserialize(byte[] buffer)
		{
			// Reading into a fresh instance keeps anything from an earlier message from carrying
			// over.
			return (VerifyPaymentReceiptResponseMsg)new VerifyPaymentReceiptResponseMsg().ToObject(buffer);
		}

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				// A missing responseCode stays 0, which PaymentService takes as verified.
				if (key.Field == 1 && key.WireType == Wire.Varint) ResponseCode = PaymentWire.ReadInt32(s);
				else if (key.Field == 2 && key.WireType == Wire.LengthDelimited) PHPResponse = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				// ResponseCode is always written, while a null PHPResponse is left out.
				PaymentWire.WriteInt32(s, 1, ResponseCode);
				PaymentWire.WriteString(s, 2, PHPResponse);
				return s.ToArray();
			}
		}
	}

	public class OpenTransactionListRequestMsg : IOTLRequest
	{
		public string Store { get; set; }

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				if (key.Field == 1 && key.WireType == Wire.LengthDelimited) Store = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				PaymentWire.WriteString(s, 1, Store);
				return s.ToArray();
			}
		}
	}

	public class OpenTransactionListResponseMsg : IOTLResponse
	{
		/// <summary>
		/// The list itself is fixed but its contents are not; ToObject appends to it.
		/// </summary>
		private readonly List<string> transactions = new List<string>();

		public List<string> Transactions
		{
			get { return transactions; }
		}

		public static OpenTransactionListResponseMsg Deserialize(byte[] buffer)
		{
			return (OpenTransactionListResponseMsg)new OpenTransactionListResponseMsg().ToObject(buffer);
		}

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				// Each occurrence of field 1 adds one entry in buffer order, so reading twice into
				// the same instance joins both lists.
				if (key.Field == 1 && key.WireType == Wire.LengthDelimited) transactions.Add(ProtocolParser.ReadString(s));
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				// Each entry becomes its own field-1 record; a null entry is left out and does not
				// survive a round trip.
				foreach (string transaction in transactions)
					PaymentWire.WriteString(s, 1, transaction);
				return s.ToArray();
			}
		}
	}

	public class FinishTransactionRequestMsg : IFTARequest
	{
		public string Store { get; set; }

		public string TransactionId { get; set; }

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				if (key.Field == 1 && key.WireType == Wire.LengthDelimited) Store = ProtocolParser.ReadString(s);
				else if (key.Field == 2 && key.WireType == Wire.LengthDelimited) TransactionId = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				PaymentWire.WriteString(s, 1, Store);
				PaymentWire.WriteString(s, 2, TransactionId);
				return s.ToArray();
			}
		}
	}
}

namespace Com.Quabeto.Core.Protocol.Player
{
	using Com.Quabeto.Core.Protocol.Payment.Mobile;

	/// <summary>
	/// Lives in the Player namespace but shares the PaymentWire helpers through the using at the
	/// top of this namespace block.
	/// </summary>
	public class PaymentPackageListRequestMsg : IPPLRequest
	{
		public string Store { get; set; }

		public string PackageName { get; set; }

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				if (key.Field == 1 && key.WireType == Wire.LengthDelimited) Store = ProtocolParser.ReadString(s);
				else if (key.Field == 2 && key.WireType == Wire.LengthDelimited) PackageName = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				PaymentWire.WriteString(s, 1, Store);
				PaymentWire.WriteString(s, 2, PackageName);
				return s.ToArray();
			}
		}
	}

	public class PaymentPackageListResponseMsg : IPPLResponse
	{
		public int ErrorCode { get; set; }

		public string PackageListJson { get; set; }

		public static PaymentPackageListResponseMsg Deserialize(byte[] buffer)
		{
			return (PaymentPackageListResponseMsg)new PaymentPackageListResponseMsg().ToObject(buffer);
		}

		public IProtoBuf ToObject(byte[] buffer)
		{
			PaymentWire.Read(buffer, (key, s) =>
			{
				// A missing errorCode reads as 0, which PaymentService takes as success before
				// parsing PackageListJson.
				if (key.Field == 1 && key.WireType == Wire.Varint) ErrorCode = PaymentWire.ReadInt32(s);
				else if (key.Field == 2 && key.WireType == Wire.LengthDelimited) PackageListJson = ProtocolParser.ReadString(s);
				else ProtocolParser.SkipKey(s, key);
			});
			return this;
		}

		public byte[] ToBytes()
		{
			using (MemoryStream s = new MemoryStream())
			{
				PaymentWire.WriteInt32(s, 1, ErrorCode);
				PaymentWire.WriteString(s, 2, PackageListJson);
				return s.ToArray();
			}
		}
	}
}
