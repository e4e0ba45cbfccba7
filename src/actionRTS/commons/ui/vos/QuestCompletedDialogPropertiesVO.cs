/*
 * Screen properties that carry the completed quest's model to its dialog.
 */
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class QuestCompletedDialogPropertiesVO : IScreenPropertiesVO
    {
        public IQuestModel Quest { get; set; }
    }
}
