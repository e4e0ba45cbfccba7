using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Closes every open panel.
    /// </summary>
    public class CloseAllPanelsSignal : Signal
    {
    }
}
