/*
 * Fills in the BattleActionCommand hooks for a player retreat. Validation always passes, and
 * PerformLogic marks the retreat and tells the battle service. No entities or computed actions are
 * reported. LogAction and DispatchConfirmation both depend on the flag that PerformLogic sets.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class RetreatFromBattleCommand : BattleActionCommand
    {
        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public RetreatFromBattleConfirmSignal RetreatFromBattleConfirmSignal { get; set; }

        /// <summary>
        /// This stays false unless PerformLogic has run, so without it LogAction writes nothing and
        /// the confirmation reports false.
        /// </summary>
        private bool canRetreat;

        protected override bool ValidateAction()
        {
            return true;
        }

        protected override void PerformLogic()
        {
            canRetreat = true;
            BattleService.PlayerRetreated();
        }

        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            return new List<IBattleEntity>();
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            return new List<LogicActionModel>();
        }

        protected override void LogAction()
        {
            if(canRetreat)
                BattleLogService.LogRetreatAction();
        }

        protected override void DispatchConfirmation()
        {
            RetreatFromBattleConfirmSignal.Dispatch(canRetreat);
        }

    }
}
