using ElroRia.Alpha_assault.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// TrackViewChangeSignal(true) marks the start of a scene load (LoadSceneCommand has already
    /// filled the model), TrackViewChangeSignal(false) its end; only the end sends the event,
    /// whose load time ViewChangeTrackingInfoFiller measures from the stored start.
    /// </summary>
    public class TrackViewChangeCommand : ATrackingCommand<ViewChange>
    {
        [Inject]
        public bool IsLoadingStarted { get; set; }

        protected override bool ShouldTrack()
        {
            return !IsLoadingStarted;
        }

        protected override void AddPayloadValues(ViewChange trackingEvent)
        {
        }
    }
}
