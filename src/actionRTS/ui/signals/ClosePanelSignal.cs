using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Closes the open panel with this identifier.
    /// </summary>
    public class ClosePanelSignal : Signal<ScreenIdentifier>
    {
    }
}
