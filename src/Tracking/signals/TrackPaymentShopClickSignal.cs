using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Carries the click source id (see ClickSourceIdConstants) of the element that opened the
    /// payment shop.
    /// </summary>
    public class TrackPaymentShopClickSignal : Signal<int>
    {
    }
}
