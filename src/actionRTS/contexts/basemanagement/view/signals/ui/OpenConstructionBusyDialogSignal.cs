/*
 * Parameterless StrangeIoC signal; dispatching it only notifies listeners and passes no data.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    public class OpenConstructionBusyDialogSignal: Signal
    {
        public OpenConstructionBusyDialogSignal() : base() {}

    }

}
