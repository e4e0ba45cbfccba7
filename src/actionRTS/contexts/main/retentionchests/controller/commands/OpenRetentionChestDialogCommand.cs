/*
 * Opens the PvE retention chest dialog for the quest whose id is injected, and hands the quest
 * model to the dialog as its screen properties.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.view.mediators.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
	public class OpenRetentionChestDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public IQuestService QuestService { get; set; }

		/// <summary>
		/// The quest id to look up; an unknown id ends the command with a warning before any dialog
		/// is requested.
		/// </summary>
		[Inject]
		public int RetentionChestQuestId { get; set; }

		public override void Execute()
		{
			var retentionChestQuest = QuestService.GetQuest(RetentionChestQuestId);

			if (retentionChestQuest == null)
			{
				GGLog.LogWarning($"Quest for retention chest not found, quest id: {RetentionChestQuestId}", LogMessageType.GameLogic);
				return;
			}

			var screenIdentifier = new ScreenIdentifier("RetentionChestPveDialog", "Default");
			var screenProperties = new RetentionChestPveDialogPropertiesVO { Quest = retentionChestQuest };

			// The dialog is requested with ForceForeground priority, and the quest travels to it
			// inside the properties VO.
			OpenDialogSignal.Dispatch(new OpenDialogVO(screenIdentifier, screenProperties), DialogPriority.ForceForeground);
		}
	}
}
