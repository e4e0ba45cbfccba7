/*
 * Strange signal type with no payload; dispatching it only notifies its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class GivePrimeDayRewardSignal : Signal
    {
    }
}
