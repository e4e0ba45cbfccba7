// Stand-in for the analytics collector (the remote endpoint the core tracking module posts its
// event batches to). It accepts every batch and keeps the most recent events in Received, so
// nothing leaves the process.
using System.Collections.Generic;

namespace Core.Tracking
{
	public class TrackingCollector
	{
		public const int Kept = 500;

		public readonly List<TrackedEvent> Received = new List<TrackedEvent>();

		public int TotalReceived { get; private set; }

		public bool Submit(IList<TrackedEvent> batch)
		{
			Received.AddRange(batch);
			if (Received.Count > Kept)
				Received.RemoveRange(0, Received.Count - Kept);
			TotalReceived += batch.Count;
			return true;
		}
	}
}
