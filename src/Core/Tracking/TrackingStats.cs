namespace Core.Tracking
{
	/// <summary>
	/// Counters of the tracking service since start.
	/// </summary>
	public class TrackingStats
	{
		public int EventsTracked { get; internal set; }

		public int EventsSent { get; internal set; }

		/// <summary>
		/// Ordinary events dropped because the queue was full.
		/// </summary>
		public int EventsDropped { get; internal set; }

		public int BatchesFailed { get; internal set; }

		/// <summary>
		/// Important events restored from the device at start.
		/// </summary>
		public int EventsRestored { get; internal set; }

		public override string ToString()
		{
			return "tracked " + EventsTracked + ", sent " + EventsSent + ", dropped " + EventsDropped + ", failed batches " + BatchesFailed + ", restored " + EventsRestored;
		}
	}
}
