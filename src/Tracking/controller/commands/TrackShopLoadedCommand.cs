using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends a shop loaded event; the fields come from ShopLoadedTrackingInfoFiller.
    /// </summary>
    public class TrackShopLoadedCommand : ATrackingCommand<ShopLoaded>
    {
        protected override void AddPayloadValues(ShopLoaded trackingEvent)
        {
        }
    }
}
