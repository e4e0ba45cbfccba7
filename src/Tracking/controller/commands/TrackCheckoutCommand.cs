using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends a checkout event when a purchase starts; the fields come from
    /// CheckoutTrackingInfoFiller.
    /// </summary>
    public class TrackCheckoutCommand : ATrackingCommand<CheckOut>
    {
        protected override void AddPayloadValues(CheckOut trackingEvent)
        {
        }
    }
}
