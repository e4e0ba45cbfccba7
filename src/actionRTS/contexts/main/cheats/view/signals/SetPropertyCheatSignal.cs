using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Operation, property id and value of a property cheat on the own player.
    /// </summary>
    public class SetPropertyCheatSignal : Signal<CheatOperationType, string, int>
    {
    }
}
