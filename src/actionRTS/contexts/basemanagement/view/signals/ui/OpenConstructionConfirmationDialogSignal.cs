/*
 * StrangeIoC signal that passes an OpenConstructionConfirmationDialogSignalVO, with slot, building
 * level, upgrade flag and item key, to its listeners.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    public class OpenConstructionConfirmationDialogSignal: Signal<OpenConstructionConfirmationDialogSignalVO>
    {
        public OpenConstructionConfirmationDialogSignal() : base() {}
    }
}
