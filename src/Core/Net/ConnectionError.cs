namespace Core.Net
{
	/// <summary>
	/// Why a connection attempt failed or a connection broke.
	/// </summary>
	public class ConnectionError
	{
		public readonly SocketConnectionErrors code;

		public readonly string message;

		public ConnectionError(SocketConnectionErrors code, string message)
		{
			this.code = code;
			this.message = message;
		}

		public override string ToString()
		{
			return code + ": " + message;
		}
	}
}
