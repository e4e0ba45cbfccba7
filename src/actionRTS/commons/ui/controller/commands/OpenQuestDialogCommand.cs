/*
 * Gathers the player's running quests that are visible in the quest log, orders them from highest
 * to lowest priority and groups them by quest type. It then queues the quest dialog with that
 * grouping and the recommended quest. CreateDialogProperties is protected so a subclass can
 * rebuild the same data for a dialog that is already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.gameEntity.model;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class OpenQuestDialogCommand : Command
	{
		#region Injection

		[Inject]
		public IQuestService QuestService { get; set; }
		
		[Inject]
		public BalancingModel BalancingModel { get; set; }
		
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		#endregion
		
		public override void Execute()
		{
			var properties = CreateDialogProperties();
			// Uses Enqueue priority, unlike the ForceForeground priority the shop and unit
			// management dialogs use.
			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier(ScreenIdentifier.Dialog.QuestDialog, "Default"), properties), DialogPriority.Enqueue);
		}

		protected QuestDialogPropertiesVO CreateDialogProperties()
		{
			var properties = new QuestDialogPropertiesVO
			{
				RecommendedQuest = QuestService.GetRecommendedQuest()
			};

			var questList = QuestService.GetRunningQuests().Where(QuestService.IsVisibleInQuestLog).ToList();
			var questByCategory = new Dictionary<QuestType, List<IQuestModel>>();

			// Sorting before grouping means each category list keeps the descending order, e.g.
			// priorities 2, 7, 4 of one type end up as 7, 4, 2.
			questList.Sort(CompareQuestsByPriority);

			for (var i = 0; i < questList.Count; i++)
			{
				var quest = questList[i];

				List<IQuestModel> questsList;
				// A category list is created the first time its quest type appears, so only types
				// with at least one visible quest become keys.
				if (!questByCategory.TryGetValue(quest.Type, out questsList))
				{
					questsList = new List<IQuestModel>();
					questByCategory[quest.Type] = questsList;
				}

				questsList.Add(quest);
			}

			properties.QuestsByCategories = questByCategory;
			return properties;
		}

		private static int CompareQuestsByPriority(IQuestModel x, IQuestModel y)
		{
			// The result is negative when y has the lower priority, so higher priorities sort
			// first; List.Sort is unstable, so quests with equal priority have no fixed order.
			return y.Priority - x.Priority;
		}
	}
}
