/*
 * Resolves a quest ID to its objective in static data, and converts the objective's type string
 * into a ConditionType. It then dispatches ShowMeSignal with a ShowMeVO carrying that type and the
 * objective's XmlId; ShowMeVO is the same type that ShowMeCommand takes.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.dallaBex;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using LogMessageType = com.elroria.ggLog.LogMessageType;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class ShowMeQuestCommand : Command
    {
        #region DEPENDENCY INJECTION

        #region INJECTED

        [Inject] public int QuestId { get; set; }

        #endregion

        #region SIGNALS

        [Inject] public ShowMeSignal ShowMeSignal { get; set; }

        #endregion

        #region SERVICES

        [Inject] public IStaticDataService StaticDataService { get; set; }

        #endregion

        #endregion

        public override void Execute()
        {
            IObjectiveItemNodeVO objective = StaticDataService.GetObjectiveFromQuestID(QuestId);

            // A null objective covers both an unknown quest ID and a quest without objectives; the
            // command logs an error and dispatches nothing.
            if (objective == null)
            {
                GGLog.LogError("There are no objectives or the quest Id "+QuestId+" is invalid", LogMessageType.GameLogic);
                return;
            }

            ConditionType condType = BalancingNamesConverter.GetConditionTypeForString(objective.Type);
            // Data carries the objective's XmlId, which the show-me handling receives as
            // Params.Data.
            ShowMeSignal.Dispatch(new ShowMeVO
            {
                ConditionType=condType, 
                Data=objective.XmlId
            } );
        }
    }
}
