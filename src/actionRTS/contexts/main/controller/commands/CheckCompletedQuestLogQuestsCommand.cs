/*
 * Collects the quests the quest service reports as completed, keeps those it marks visible in the
 * quest log, and sends them in one dispatch of QuestsCompletedEventSignal.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using System.Collections.Generic;
    using System.Linq;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using com.elroria.actionRTS.contexts.main.model.quests;
    using com.elroria.gameEntity.model;
    using strange.extensions.command.impl;

    public class CheckCompletedQuestLogQuestsCommand : Command
    {
        [Inject]
        public IQuestService QuestService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public QuestsCompletedEventSignal QuestsCompletedEventSignal { get; set; }

        public override void Execute()
        {
            // The list is dispatched even when empty, so listeners receive a call with zero quests
            // as well.
            List<IQuestModel> completeQuestsToShow = this.QuestService.GetCompletedQuests().Where(q => this.QuestService.IsVisibleInQuestLog(q)).ToList();
            this.QuestsCompletedEventSignal.Dispatch(completeQuestsToShow);
        }
    }
}
