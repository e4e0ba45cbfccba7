using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Closes the open or queued dialog with this identifier.
    /// </summary>
    public class CloseDialogSignal : Signal<ScreenIdentifier>
    {
    }
}
