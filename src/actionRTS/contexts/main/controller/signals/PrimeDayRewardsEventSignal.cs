/*
 * Payload-free StrangeIoC signal; dispatching it calls its listeners with no arguments.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class PrimeDayRewardsEventSignal : Signal
    {
    }
}
