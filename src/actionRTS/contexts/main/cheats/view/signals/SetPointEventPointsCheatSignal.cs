using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Operation, point event type id and points of a point event cheat.
    /// </summary>
    public class SetPointEventPointsCheatSignal : Signal<CheatOperationType, string, int>
    {
    }
}
