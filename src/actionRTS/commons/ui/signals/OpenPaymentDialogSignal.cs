/*
 * Signal with a single int payload for requesting the payment dialog.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenPaymentDialogSignal : Signal<int>
    {
    }
}
