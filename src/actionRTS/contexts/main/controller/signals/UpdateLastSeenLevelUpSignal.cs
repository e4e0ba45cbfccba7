/*
 * StrangeIoC signal that carries one int to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class UpdateLastSeenLevelUpSignal : Signal<int>
    {
    }
}
