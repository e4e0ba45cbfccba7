/*
 * Wraps the PvE retention chest quest; it is null when no such quest exists.
 */
using com.elroria.actionRTS.contexts.main.model.quests;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos
{
	public class GetRetentionChestQuestConfirmVO
	{
		public IQuestModel RetentionChestQuest { get; set; }
	}
}
