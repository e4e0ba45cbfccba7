using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends a feedback event when the player sends the feedback form. The text itself is not
    /// part of the event; its fields all come from FeedbackTrackingInfoFiller.
    /// </summary>
    public class TrackFeedbackCommand : ATrackingCommand<Feedback>
    {
        [Inject]
        public string FeedbackMessage { get; set; }

        protected override void AddPayloadValues(Feedback trackingEvent)
        {
        }
    }
}
