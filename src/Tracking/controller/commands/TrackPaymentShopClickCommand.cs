using com.elroria.ggLog;
using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends a payment shop click event. The event has no field for the click source, so the
    /// source goes to the tracking log.
    /// </summary>
    public class TrackPaymentShopClickCommand : ATrackingCommand<GamePaymentshopClick>
    {
        [Inject]
        public int ClickSourceId { get; set; }

        protected override void AddPayloadValues(GamePaymentshopClick trackingEvent)
        {
            GGLog.Log("Payment shop opened from click source " + ClickSourceId, LogMessageType.Tracking);
        }
    }
}
