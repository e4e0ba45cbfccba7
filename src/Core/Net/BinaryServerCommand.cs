namespace Core.Net
{
	/// <summary>
	/// One message on the game socket: the command number and its serialized protobuf body.
	/// </summary>
	public class BinaryServerCommand
	{
		public BinaryServerCommand(int commandId, byte[] payload)
		{
			CommandID = commandId;
			Payload = payload ?? new byte[0];
		}

		public int CommandID { get; private set; }

		public byte[] Payload { get; private set; }

		public override string ToString()
		{
			return "BinaryServerCommand(" + CommandID + ", " + Payload.Length + " bytes)";
		}
	}
}
