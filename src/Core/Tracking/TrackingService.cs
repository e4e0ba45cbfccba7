using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Core.Logging;
using Core.Tracking.Persistence;
using Thrift.Protocol;
using Thrift.Transport;

namespace Core.Tracking
{
	/// <summary>
	/// Collects tracking events (Thrift structs), encodes them with the Thrift binary protocol
	/// and hands them in batches to the tracking collector every SendIntervalSeconds. Events
	/// whose id is marked Persist in CoreTrackingSettings are important: they are sent first and
	/// kept on the device (on pause, or at once with PersistImmediately) until the collector took
	/// them, so they survive a restart. Ordinary events live in memory only.
	/// </summary>
	public class TrackingService : ITrackingService
	{
		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<TrackingService>();

		private readonly TrackingCollector collector;
		private readonly TrackingEventStore store;
		private readonly List<TrackedEvent> important = new List<TrackedEvent>();
		private readonly List<TrackedEvent> regular = new List<TrackedEvent>();
		private readonly Dictionary<Type, PropertyInfo> eventIdProperties = new Dictionary<Type, PropertyInfo>();
		private float sinceLastSend;
		private bool paused;
		private bool importantChanged;

		public TrackingService(TrackingCollector collector, string storePath)
		{
			this.collector = collector;
			store = new TrackingEventStore(storePath);
			Stats = new TrackingStats();
		}

		public TrackingStats Stats { get; private set; }

		public int QueuedEventsCount
		{
			get { return important.Count + regular.Count; }
		}

		public int ImportantQueuedEventsCount
		{
			get { return important.Count; }
		}

		public T GetEvent<T>() where T : TBase, new()
		{
			return new T();
		}

		public void Track<T>(T trackingEvent) where T : TBase
		{
			if (trackingEvent == null)
				return;
			int eventId = EventIdOf(trackingEvent);
			TrackingEventPersistenceVO persistence = CoreTrackingSettings.Instance.PersistenceFor(eventId);
			TrackedEvent tracked = new TrackedEvent(eventId, trackingEvent.GetType().FullName, Encode(trackingEvent), persistence.Persist);
			Stats.EventsTracked++;
			if (persistence.Persist)
			{
				important.Add(tracked);
				importantChanged = true;
				if (persistence.PersistImmediately)
					SaveImportant();
				return;
			}
			regular.Add(tracked);
			if (regular.Count > CoreTrackingSettings.Instance.MaxQueuedEvents)
			{
				regular.RemoveAt(0);
				Stats.EventsDropped++;
			}
		}

		public void Pause()
		{
			paused = true;
			SaveImportant();
		}

		public void Resume()
		{
			paused = false;
		}

		/// <summary>
		/// Reads the important events a previous run left on the device.
		/// </summary>
		public void Restore()
		{
			int before = important.Count;
			if (store.Load(important) != LocalStorageIOStatus.OK)
				Logger.Warn("Stored tracking events were unreadable and have been dropped");
			Stats.EventsRestored += important.Count - before;
		}

		/// <summary>
		/// Called every frame; sends one batch per interval while not paused.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (paused)
				return;
			sinceLastSend += deltaTime;
			if (sinceLastSend < CoreTrackingSettings.Instance.SendIntervalSeconds)
				return;
			sinceLastSend = 0f;
			SendBatch();
		}

		public void SaveImportant()
		{
			if (!importantChanged)
				return;
			if (store.Save(important) == LocalStorageIOStatus.OK)
				importantChanged = false;
			else
				Logger.Warn("Could not store " + important.Count + " tracking events");
		}

		private void SendBatch()
		{
			int size = CoreTrackingSettings.Instance.BatchSize;
			int fromImportant = Math.Min(size, important.Count);
			int fromRegular = Math.Min(size - fromImportant, regular.Count);
			if (fromImportant + fromRegular == 0)
				return;
			List<TrackedEvent> batch = important.GetRange(0, fromImportant);
			batch.AddRange(regular.GetRange(0, fromRegular));
			if (!collector.Submit(batch))
			{
				Stats.BatchesFailed++;
				return;
			}
			important.RemoveRange(0, fromImportant);
			regular.RemoveRange(0, fromRegular);
			Stats.EventsSent += batch.Count;
			if (fromImportant > 0)
			{
				importantChanged = true;
				SaveImportant();
			}
		}

		private static byte[] Encode(TBase trackingEvent)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				trackingEvent.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The value of the event's int EventId property (every tracking event has one), else 0.
		/// </summary>
		private int EventIdOf(TBase trackingEvent)
		{
			Type type = trackingEvent.GetType();
			PropertyInfo property;
			if (!eventIdProperties.TryGetValue(type, out property))
			{
				property = type.GetProperty("EventId", BindingFlags.Public | BindingFlags.Instance);
				if (property != null && property.PropertyType != typeof(int))
					property = null;
				eventIdProperties[type] = property;
			}
			return property == null ? 0 : (int)property.GetValue(trackingEvent, null);
		}
	}
}
