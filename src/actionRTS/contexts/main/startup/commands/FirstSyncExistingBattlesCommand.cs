/*
 * Base for startup commands that send locally stored unsynced battles again. Execute loads them,
 * lets the subclass filter them by type, and dispatches each remaining battle with true on the
 * subclass's sync signal. The command is not retained, so it ends once the dispatches return.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public abstract class FirstSyncExistingBattlesCommand<TBattleSyncSignal> : Command where TBattleSyncSignal : Signal<BattleLogLocalData, bool>
    {
        [Inject]
        public IBattleLogDAO BattleDao { get; set; }

        [Inject]
        public TBattleSyncSignal BattleSyncSignal { get; set; }

        protected List<BattleLogLocalData> Battles { get; private set; }

        public override void Execute()
        {
            Battles = BattleDao.GetUnsyncedBattles();
            // Stops early on a null or empty list, so FilterBattles never receives null. The check
            // is repeated after filtering.
            if(Battles == null || Battles.Count <= 0) return;
            Battles = FilterBattles(Battles);
            if(Battles == null || Battles.Count <= 0) return;
            SyncBattles();
        }

        private void SyncBattles()
        {
            for(int i = 0; i < Battles.Count; i++)
            {
                BattleLogLocalData s = Battles[i];
                BattleSyncSignal.Dispatch(s, true);
            }
        }

        protected abstract List<BattleLogLocalData> FilterBattles(List<BattleLogLocalData> battles);
    }
}
