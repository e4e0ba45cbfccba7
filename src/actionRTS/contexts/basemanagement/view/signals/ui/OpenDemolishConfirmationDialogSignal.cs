/*
 * StrangeIoC signal that passes the ServerEntityKey of one item to each listener when it is
 * dispatched.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    public class OpenDemolishConfirmationDialogSignal: Signal<ServerEntityKey>
    {
        public OpenDemolishConfirmationDialogSignal() : base() {}
    }
}
