/*
 * Groups a recommended quest and four quest lists for one update. The empty constructor leaves
 * every property null, so readers must handle lists that were never set.
 */
using com.elroria.actionRTS.contexts.main.model.quests;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
	public class QuestsUpdatedEventVO
    {
		public QuestsUpdatedEventVO()
        {
        }

		public IQuestModel RecommendedQuest { get; set; }
		public List<IQuestModel> AddedOrUpdatedQuests { get; set; }
		public List<IQuestModel> RemovedQuests { get; set; }
		public List<IQuestModel> RunningQuestLogQuests { get; set; }
		public List<IQuestModel> CompletedQuestLogQuests { get; set; }
	}
}
