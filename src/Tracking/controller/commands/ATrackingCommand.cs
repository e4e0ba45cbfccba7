using com.elroria.ggLog;
using com.elroria.Tracking.utils;
using strange.extensions.command.impl;
using Thrift.Protocol;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Base of the tracking commands: takes a fresh event of type T from the tracking service, lets
    /// the filler bound for T add the shared fields, lets the subclass add its own values and
    /// hands the event to the service.
    /// </summary>
    public abstract class ATrackingCommand<T> : Command where T : TBase, new()
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public ITrackingInfoFiller<T> TrackingInfoFiller { get; set; }

        public override void Execute()
        {
            if (!ShouldTrack())
                return;

            if (TrackingService == null)
            {
                GGLog.LogWarning("Tracking service not available, " + typeof(T).Name + " not tracked", LogMessageType.Tracking);
                return;
            }

            T trackingEvent = TrackingService.GetEvent<T>();
            if (TrackingInfoFiller != null)
                TrackingInfoFiller.AddTrackingInfo(trackingEvent);
            AddPayloadValues(trackingEvent);
            TrackingService.Track(trackingEvent);
        }

        /// <summary>
        /// Lets a command skip sending, for example when only the start of a measurement is
        /// reported.
        /// </summary>
        protected virtual bool ShouldTrack()
        {
            return true;
        }

        protected abstract void AddPayloadValues(T trackingEvent);
    }
}
