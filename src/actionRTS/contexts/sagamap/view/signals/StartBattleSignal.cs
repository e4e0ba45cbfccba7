/*
 * Signal carrying a stage ID and the chosen battle difficulty.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.sagamap.view.signals
{
    public class StartBattleSignal : Signal<int, BattleDifficulty>
    {
    }
}
