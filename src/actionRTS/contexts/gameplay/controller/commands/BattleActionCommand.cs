using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    /// <summary>
    /// Template for battle actions. Execute fixes the order of the steps, and subclasses fill in
    /// each one, keeping their intermediate state in fields between calls.
    /// </summary>
    public abstract class BattleActionCommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        protected abstract bool ValidateAction();
        protected abstract void PerformLogic();
        protected abstract List<IBattleEntity> GetAllInvolvedBattleEntities();
        protected abstract List<LogicActionModel> GetComputedActions();
        protected abstract void LogAction();
        protected abstract void DispatchConfirmation();

        /// <summary>
        /// Sealed, so no subclass can change the order: nothing is computed, recorded, logged or
        /// confirmed unless ValidateAction returns true. Logging and confirmation run only after
        /// the logic has filled in the entities and actions they read.
        /// </summary>
        public sealed override void Execute()
        {
            if (ValidateAction())
            {
                PerformLogic();
                // The involved entities and computed actions are passed to BattleService before
                // the subclass writes its own battle log entry and dispatches its confirmation.
                LogEntityUpdates(GetAllInvolvedBattleEntities(), GetComputedActions());
                LogAction();
                DispatchConfirmation();
            }
        }

        private void LogEntityUpdates(List<IBattleEntity> involvedEntities,List<LogicActionModel> actions)
        {
            // The record is skipped only when both lists are null. If just one is null, it is
            // still passed on to BattleService.
            if (involvedEntities != null || actions != null)
            {
                BattleService.LogBattleAction( involvedEntities, actions);
            }
        }
    }
}
