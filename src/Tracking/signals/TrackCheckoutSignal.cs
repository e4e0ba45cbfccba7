using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Sent when the player starts the purchase of a hard currency package.
    /// </summary>
    public class TrackCheckoutSignal : Signal
    {
    }
}
