/*
 * Creates Thrift TBase tracking events, queues them with Track, pauses or resumes, and reports
 * queue counts and stats.
 */
using Core.Tracking;
using Thrift.Protocol;

public interface ITrackingService
{
	T GetEvent<T>() where T : TBase, new();

	void Track<T>(T trackingEvent) where T : TBase;

	void Pause();

	void Resume();

	int QueuedEventsCount { get; }
	int ImportantQueuedEventsCount { get; }

	TrackingStats Stats { get; }
}
