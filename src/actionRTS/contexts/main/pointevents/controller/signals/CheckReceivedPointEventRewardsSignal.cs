/*
 * StrangeIoC signal with no payload, named for checking received point-event rewards.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class CheckReceivedPointEventRewardsSignal : Signal
    {
    }
}
