namespace Core.HTTP
{
	/// <summary>
	/// The outcome of an HTTP request as handed to OnResponseReceived.
	/// </summary>
	public class ResponseArgs
	{
		public ResponseArgs(NetStatus status, string body)
		{
			Status = status;
			Body = body;
		}

		public NetStatus Status { get; private set; }

		public string Body { get; private set; }
	}
}
