/*
 * Payload-free Strange signal; listeners are called with no arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenInventoryDialogSignal : Signal
    {
    }
}
