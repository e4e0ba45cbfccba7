using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Carries the game state name of a client funnel event, e.g. "CLIENT_START".
    /// </summary>
    public class TrackClientFunnelSignal : Signal<string>
    {
    }
}
