/*
 * Command that asks the quest service for completed quests and broadcasts the result through
 * QuestsCompletedEventSignal to its listeners.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class CheckCompletedQuestsCommand : Command
	{
		#region Assembler

		#region Properties

		[Inject]
		public IQuestService QuestService{ get; set; }

		[Inject]
		public BalancingModel BalancingModel{ get; set; }

		[Inject]
		public QuestsCompletedEventSignal QuestsCompletedEventSignal{ get; set; }

		#endregion

		#endregion

		public override void Execute ()
		{
			var completedQuests = QuestService.GetCompletedQuests ();

			// Dispatched on every run, even when nothing is completed, with the service result
			// passed on unchanged.
			QuestsCompletedEventSignal.Dispatch (completedQuests);
		}
	}
}
