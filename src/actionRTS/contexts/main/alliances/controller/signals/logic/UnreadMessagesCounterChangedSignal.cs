/*
 * Strange signal whose listeners receive a single int value on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic
{
    public class UnreadMessagesCounterChangedSignal : Signal<int>
    {
    }
}
