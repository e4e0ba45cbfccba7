using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Tells the open panel with the VO's identifier that its properties were replaced.
    /// </summary>
    public class UpdatePanelConfirmSignal : Signal<OpenPanelVO>
    {
    }
}
