using com.elroria.ggLog;
using com.elroria.Tracking.vos;
using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends a performance snapshot after a frame rate measurement window. The snapshot event has
    /// no fps fields, so the measured values go to the tracking log.
    /// </summary>
    public class TrackFPSCommand : ATrackingCommand<InGamePerformance>
    {
        [Inject]
        public TrackFPSVO FpsVO { get; set; }

        protected override void AddPayloadValues(InGamePerformance trackingEvent)
        {
            GGLog.Log("FPS " + trackingEvent.InGameState + ": avg " + FpsVO.Fps.ToString("0.0") + ", min " + FpsVO.MinFps
                + ", max " + FpsVO.MaxFps + " over " + FpsVO.MeasurementDuration + " s, " + trackingEvent.MemoryUsage + " MiB",
                LogMessageType.Tracking);
        }
    }
}
