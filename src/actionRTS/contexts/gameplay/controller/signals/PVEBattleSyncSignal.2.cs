/*
 * Signal carrying a BattleLogLocalData, the same type PVEBattleSyncCommand builds its request
 * from.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
    public class PVEBattleSyncSignal : Signal<BattleLogLocalData> { }
}
