/*
 * Payload-free Strange signal; listeners get no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenArmyManagementDialogSignal : Signal
    {
    }
}
