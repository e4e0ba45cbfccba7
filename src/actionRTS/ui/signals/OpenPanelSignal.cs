using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Opens a panel on its layer, or updates it when a panel with the same identifier is open.
    /// </summary>
    public class OpenPanelSignal : Signal<OpenPanelVO>
    {
    }
}
