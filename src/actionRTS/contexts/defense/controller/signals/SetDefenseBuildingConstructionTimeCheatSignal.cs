using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Developer cheat: the remaining construction time in seconds to set for the running defense
    /// building upgrade.
    /// </summary>
    public class SetDefenseBuildingConstructionTimeCheatSignal : Signal<int>
    {
    }
}
