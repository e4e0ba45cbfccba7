namespace Core.Tracking
{
	/// <summary>
	/// A tracked event ready to send: its event id, Thrift type name and Thrift binary encoding.
	/// Important events (persisted ones) survive app restarts until they are sent.
	/// </summary>
	public class TrackedEvent
	{
		public TrackedEvent(int eventId, string typeName, byte[] data, bool important)
		{
			EventId = eventId;
			TypeName = typeName;
			Data = data;
			Important = important;
		}

		public int EventId { get; private set; }

		public string TypeName { get; private set; }

		public byte[] Data { get; private set; }

		public bool Important { get; private set; }
	}
}
