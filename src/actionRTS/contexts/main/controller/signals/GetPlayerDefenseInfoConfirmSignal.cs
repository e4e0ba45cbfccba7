/*
 * StrangeIoC signal without payload; dispatching only notifies its bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class GetPlayerDefenseInfoConfirmSignal : Signal
    {

    }
}
