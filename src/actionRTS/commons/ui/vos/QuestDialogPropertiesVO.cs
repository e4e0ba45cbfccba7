/*
 * Screen properties for the quest dialog: one recommended quest and quest lists grouped by
 * QuestType, both null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class QuestDialogPropertiesVO : IScreenPropertiesVO
    {
        public IQuestModel RecommendedQuest { get; set; }

        public Dictionary<QuestType, List<IQuestModel>> QuestsByCategories { get; set; }
    }
}
