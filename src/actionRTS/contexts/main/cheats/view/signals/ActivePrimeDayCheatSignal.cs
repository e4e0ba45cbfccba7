using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Id of the prime day the server should start.
    /// </summary>
    public class ActivePrimeDayCheatSignal : Signal<int>
    {
    }
}
