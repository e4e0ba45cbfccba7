using strange.extensions.signal.impl;

namespace com.elroria.Tracking.signals
{
    /// <summary>
    /// Carries the feedback text the player sent from the feedback dialog.
    /// </summary>
    public class TrackFeedbackSignal : Signal<string>
    {
    }
}
