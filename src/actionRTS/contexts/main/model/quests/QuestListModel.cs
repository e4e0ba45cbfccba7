/*
 * Keeps quests in a dictionary keyed by quest Id, so adding a quest with an existing Id replaces
 * the stored one.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.quests
{
    public class QuestListModel
    {
        private readonly Dictionary<int, QuestModel> questsByIds;

        public QuestListModel()
        {
            questsByIds = new Dictionary<int, QuestModel>();
        }

        public void AddOrUpdateQuest(QuestModel questModel)
        {
            questsByIds[questModel.Id] = questModel;
        }

        public bool Remove(int questId)
        {
            return questsByIds.Remove(questId);
        }

        public List<QuestModel> GetAllQuests()
        {
            // Returns a new list built from the values, so callers can change it freely; its order
            // follows the dictionary and is not guaranteed.
            var result = new List<QuestModel>(questsByIds.Values);

            return result;
        }

        public QuestModel GetQuest(int questId)
        {
            QuestModel quest;
            if (questsByIds.TryGetValue(questId, out quest))
            {
                return quest;
            }

            return null;
        }
    }
}
