using com.elroria.Tracking.vos;
using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Carries the result of one frame rate measurement window.
    /// </summary>
    public class TrackFPSSignal : Signal<TrackFPSVO>
    {
    }
}
