/*
 * Screen properties object that carries a single quest model to a dialog.
 */
using com.elroria.actionRTS.ui.vos;
using UnityEngine;

namespace Assets.Source.com.elroria.actionRTS.commons.ui.vos
{
    public class QuestCompletedDialogPropertiesVO : IScreenPropertiesVO
    {
        public global::com.elroria.actionRTS.contexts.main.model.quests.IQuestModel Quest { get; set; }
    }
}
