/*
 * Keeps only PvE battles, so the base command dispatches each of them on PveBattleSyncSignal. The
 * filter returns a new list and leaves the input list unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class FirstSyncExistingPveBattlesCommand : FirstSyncExistingBattlesCommand<PveBattleSyncSignal>
    {
        protected override List<BattleLogLocalData> FilterBattles(List<BattleLogLocalData> battles)
        {
            return battles.Where(battle => battle.BattleType == PlayMode.PvE).ToList();
        }
    }
}
