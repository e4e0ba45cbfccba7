/*
 * Finds the PvE retention chest quest among all quests known to the quest service and dispatches
 * it inside a confirm VO.
 */
using System.Linq;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
	public class GetRetentionChestQuestCommand : Command
	{
		[Inject]
		public GetRetentionChestQuestConfirmSignal GetRetentionChestQuestConfirmSignal { get; set; }

		[Inject]
		public IQuestService QuestService { get; set; }

		public override void Execute()
		{
			// Only the first quest of type RetentionChestPve is taken; if there is none, the VO is
			// still dispatched, with a null quest.
			var retentionChestQuest = QuestService.GetAllQuests().FirstOrDefault(quest => quest.Type == QuestType.RetentionChestPve);
			GetRetentionChestQuestConfirmSignal.Dispatch(new GetRetentionChestQuestConfirmVO { RetentionChestQuest = retentionChestQuest });
		}
	}
}
