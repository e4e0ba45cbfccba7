using com.elroria.actionRTS.contexts.main.cheats.view.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.cheats.view.signals
{
    /// <summary>
    /// Operation, reward package item id and amount of a package cheat on the player storage.
    /// </summary>
    public class AddRewardPackageCheatSignal : Signal<CheatOperationType, string, int>
    {
    }
}
