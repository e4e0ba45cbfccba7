using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.navigation.signals
{
    /// <summary>
    /// Parameterless signal that does not carry the step being skipped.
    /// </summary>
    public class NavigationStepWasSkippedSignal : Signal
    {
    }
}
