/*
 * StrangeIoC signal without payload; dispatching only notifies bound listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class BackButtonPressedSignal : Signal
    {
    }
}
