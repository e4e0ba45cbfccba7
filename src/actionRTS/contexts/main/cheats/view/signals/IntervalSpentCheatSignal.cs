using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Hard currency amount to add to the player's spending of the current interval.
    /// </summary>
    public class IntervalSpentCheatSignal : Signal<int>
    {
    }
}
