using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.tutorial.signals
{
    /// <summary>
    /// Sent once when the last step of the final tutorial chapter is done.
    /// </summary>
    public class TutorialFinishedSignal : Signal
    {
    }
}
