using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Sent when a shop dialog has shown its content.
    /// </summary>
    public class TrackShopLoadedSignal : Signal
    {
    }
}
