using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Closes every open dialog and empties the dialog queue and history.
    /// </summary>
    public class CloseAllDialogsSignal : Signal
    {
    }
}
