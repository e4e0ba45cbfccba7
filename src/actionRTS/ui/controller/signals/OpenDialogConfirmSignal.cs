using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Sent once a dialog is shown.
    /// </summary>
    public class OpenDialogConfirmSignal : Signal<OpenDialogVO>
    {
    }
}
