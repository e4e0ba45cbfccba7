/*
 * StrangeIoC signal without a payload; listeners subscribe by this type.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class PrimeTimeEventSignal : Signal
    {
    }
}
