/*
 * Payload-free StrangeIoC signal; dispatching it just notifies the bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class GetPlayerDefenseInfoSignal : Signal
    {

    }
}
