using strange.extensions.signal.impl;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Opens a dialog: queued behind the current one (Enqueue) or shown on top at once (ForceForeground).
    /// </summary>
    public class OpenDialogSignal : Signal<OpenDialogVO, DialogPriority>
    {
    }
}
