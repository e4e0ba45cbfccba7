using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Sends one device information event.
    /// </summary>
    public class TrackUnityDeviceInfoSignal : Signal
    {
    }
}
