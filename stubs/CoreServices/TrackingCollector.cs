// Stand-in for the analytics collector (the remote endpoint the core tracking module posts its
// event batches to). It accepts every batch, keeps the most recent events in Received and logs
// each event, decoded from its Thrift encoding, on one line; nothing leaves the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Thrift.Protocol;
using Thrift.Transport;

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
			foreach (TrackedEvent e in batch)
				UnityEngine.Debug.Log("[TrackingCollector] event " + e.EventId + ": " + Decode(e));
			return true;
		}

		/// <summary>The event's struct read back from its encoding (its type name when that type is unknown).</summary>
		private static string Decode(TrackedEvent e)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(e.TypeName)).FirstOrDefault(t => t != null);
			if (type == null || !typeof(TBase).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
				return e.TypeName;
			TBase decoded = (TBase)Activator.CreateInstance(type);
			decoded.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(e.Data), null)));
			return decoded.ToString();
		}
	}
}
