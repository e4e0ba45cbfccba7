/*
 * StrangeIoC signal that passes a single int argument to each listener when dispatched.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals
{
    public class SetSlotForHighlighNavigationEventSignal: Signal<int>
    {
        public SetSlotForHighlighNavigationEventSignal() : base() {}
    }
}
