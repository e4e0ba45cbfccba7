/*
 * Declares the quest contract: a full quest info list from the network is applied by UpdateQuests,
 * single quests are added, updated or removed by id, and queries return quest models.
 */
using Gen.Com.Elroria.Rts.Quest;

using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.model.quests;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {

    public interface IQuestService {
        void Init();
        /// <summary>
        /// Returns an event VO rather than void, so callers receive the batch result.
        /// </summary>
        QuestsUpdatedEventVO UpdateQuests(List<DataPlayerQuestInfoNetwork> questInfos);
        IQuestModel AddOrUpdateQuest(int questId, bool isComplete, long currentValue);
        IQuestModel RemoveQuest(int questId);
        IQuestModel GetQuest(int questId);
        IQuestModel GetRecommendedQuest();
        List<IQuestModel> GetRunningQuests();
        List<IQuestModel> GetCompletedQuests();
        List<IQuestModel> GetAllQuests();
        bool IsVisibleInQuestLog(IQuestModel quest);
    }
}
