using System;

namespace Core.Net
{
	/// <summary>
	/// A byte buffer travelling between the socket and the protocol: Buffer[0..Length) holds the
	/// bytes that are valid (to send, or received but not yet consumed).
	/// </summary>
	public class StateObject
	{
		public StateObject(int capacity)
		{
			Buffer = new byte[Math.Max(capacity, 16)];
		}

		public StateObject(byte[] data)
		{
			Buffer = data;
			Length = data.Length;
		}

		public byte[] Buffer { get; private set; }

		public int Length { get; set; }

		public int FreeSpace
		{
			get { return Buffer.Length - Length; }
		}

		/// <summary>
		/// Drops the first count bytes and moves the rest to the front.
		/// </summary>
		public void Consume(int count)
		{
			System.Buffer.BlockCopy(Buffer, count, Buffer, 0, Length - count);
			Length -= count;
		}

		/// <summary>
		/// A copy with at least the given capacity holding the same valid bytes.
		/// </summary>
		public StateObject Grow(int capacity)
		{
			StateObject bigger = new StateObject(capacity);
			System.Buffer.BlockCopy(Buffer, 0, bigger.Buffer, 0, Length);
			bigger.Length = Length;
			return bigger;
		}
	}
}
