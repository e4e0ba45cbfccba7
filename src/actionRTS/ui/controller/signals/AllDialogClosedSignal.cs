using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Sent when a dialog closed and no other dialog is open or queued.
    /// </summary>
    public class AllDialogClosedSignal : Signal
    {
    }
}
