/*
 * Serializable per-event persistence setting; a default instance has EventID 0 and both flags
 * false.
 */
namespace Core.Tracking
{
	[System.Serializable]
	public struct TrackingEventPersistenceVO
	{
		public int EventID;
		public bool Persist;
		public bool PersistImmediately;
	}
}
