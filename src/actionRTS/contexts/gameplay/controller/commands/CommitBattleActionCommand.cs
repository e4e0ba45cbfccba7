/*
 * Commits the pending battle actions and routes the outcome. Entities returned by the commit are
 * stored on the battle model and in the battle log. A won or lost battle is finished and its log
 * is sent to the PvP or PvE sync signal. Otherwise the current state and the updated entities are
 * sent in a commit confirmation.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.commons.ui.signals;
    using com.elroria.actionRTS.contexts.gameplay.enums;
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.model.battle;
    using com.elroria.actionRTS.contexts.gameplay.model.map;
    using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
    using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using com.elroria.actionRTS.contexts.main.model.localData;
    using strange.extensions.command.impl;
    using com.elroria.dallaBex;

    public class CommitBattleActionCommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal { get; set; }

        [Inject]
        public PveBattleSyncSignal PVEBattleSyncSignal { get; set; }

        [Inject]
        public PvpBattleSyncSignal PvpBattleSyncSignal { get; set; }

        [Inject]
        public ShowLoadingCircleSignal ShowLoadingCircleSignal { get; set; }

        public override void Execute()
        {
            var battleInitResult = BattleService.Commit();
            if (battleInitResult != null)
            {
                // A null commit result leaves the last updated entities and the log untouched.
                BattleService.BattleModel.LastUpdatedEntities = battleInitResult;
                BattleLogService.Commit(battleInitResult);
            }

            var battleState = BattleService.GetBattleState();

            // A finished battle ends here. The log is closed and synced, and no commit
            // confirmation is dispatched.
            if (battleState == BattleState.PlayerLost || battleState == BattleState.PlayerWon)
            {
                BattleLogService.FinishBattle();
                BattleLogLocalData battleLog = BattleLogService.GetCurrentBattleLogLocalData();

                if (DallaBex.IsLoggedIn())
                {
                    // The loading circle is shown only for a logged-in player; the sync below is
                    // dispatched either way.
                    ShowLoadingCircleSignal.Dispatch();
                }

                if (BattleService.IsPvpBattle)
                {
                    PvpBattleSyncSignal.Dispatch(battleLog, false);
                }
                else
                {
                    PVEBattleSyncSignal.Dispatch(battleLog, false);
                }

                return;
            }

            var commitBattleActionConfirmVo = new CommitBattleActionConfirmVO()
            {
                BattleState = battleState,
            };

            // When the commit returned nothing, UpdatedEntities keeps its default.
            if (battleInitResult != null)
            {
                commitBattleActionConfirmVo.UpdatedEntities = battleInitResult;
            }

            CommitBattleActionConfirmSignal.Dispatch(commitBattleActionConfirmVo);
        }

    }
}
