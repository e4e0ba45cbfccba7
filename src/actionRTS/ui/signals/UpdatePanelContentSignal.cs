using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Replaces the contents of the open panel with the VO's identifier; does nothing when it is not open.
    /// </summary>
    public class UpdatePanelContentSignal : Signal<OpenPanelVO>
    {
    }
}
