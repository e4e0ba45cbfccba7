using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Sent once a panel is closed.
    /// </summary>
    public class ClosePanelConfirmSignal : Signal<OpenPanelVO>
    {
    }
}
