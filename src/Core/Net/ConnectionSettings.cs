namespace Core.Net
{
	/// <summary>
	/// Process-wide settings of the socket layer, set before the network module is installed.
	/// </summary>
	public static class ConnectionSettings
	{
		static ConnectionSettings()
		{
			DefaultBufferSize = 8192;
			ConnectTimeoutMilliseconds = 10000;
			MaxMessageSize = 16 * 1024 * 1024;
		}

		/// <summary>
		/// Asked before connecting; NotReachable fails the attempt with NO_INTERNET. Null means
		/// "assume reachable".
		/// </summary>
		public static IReachabilityStatusProvider Reachability { get; set; }

		/// <summary>
		/// Initial receive buffer size in bytes; it grows when a larger message arrives.
		/// </summary>
		public static int DefaultBufferSize { get; set; }

		public static int ConnectTimeoutMilliseconds { get; set; }

		/// <summary>
		/// A frame announcing a bigger body is treated as a broken stream.
		/// </summary>
		public static int MaxMessageSize { get; set; }
	}
}
