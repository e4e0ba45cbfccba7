/*
 * Screen properties for the PvE retention chest dialog, carrying the quest whose progress and
 * rewards it shows.
 */
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.mediators.vos
{
	public class RetentionChestPveDialogPropertiesVO : IScreenPropertiesVO
	{
		public IQuestModel Quest { get; set; }
	}
}
