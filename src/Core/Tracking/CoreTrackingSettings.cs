using System.Collections.Generic;
using Core.Configurations;

namespace Core.Tracking
{
	public class CoreTrackingSettings : CoreSettings<CoreTrackingSettings>
	{
		public CoreTrackingSettings()
		{
			EventPersistence = new List<TrackingEventPersistenceVO>();
			SendIntervalSeconds = 5f;
			BatchSize = 50;
			MaxQueuedEvents = 1000;
		}

		/// <summary>
		/// Which event ids are important (kept on the device until sent), and whether they are
		/// written at once when tracked rather than on pause.
		/// </summary>
		public List<TrackingEventPersistenceVO> EventPersistence { get; private set; }

		public float SendIntervalSeconds { get; set; }

		public int BatchSize { get; set; }

		/// <summary>
		/// Cap of the ordinary queue; the oldest ordinary event is dropped beyond it.
		/// </summary>
		public int MaxQueuedEvents { get; set; }

		public TrackingEventPersistenceVO PersistenceFor(int eventId)
		{
			foreach (TrackingEventPersistenceVO vo in EventPersistence)
				if (vo.EventID == eventId)
					return vo;
			return default(TrackingEventPersistenceVO);
		}
	}
}
