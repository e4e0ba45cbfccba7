/*
 * Parameterless Strange signal; dispatching it passes no data to listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.cheats
{
    public class CheatAllianceFillSignal : Signal
    {
    }
}
