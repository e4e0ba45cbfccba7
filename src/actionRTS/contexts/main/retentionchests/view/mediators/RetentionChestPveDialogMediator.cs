/*
 * Connects the PvE retention chest dialog to the quest reward flow. The view reports a collect
 * click with its quest id, and the mediator turns it into a collect-rewards request. A successful
 * confirmation shows an info alert and closes the dialog, while any other status only logs a
 * warning. Listeners are added in OnDialogRegister and removed in OnDialogRemove, so the dialog
 * reacts to confirmations only between those two calls.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.mediators
{
	public class RetentionChestPveDialogMediator : DialogMediator<RetentionChestPveDialogView, RetentionChestPveDialogPropertiesVO>
	{
		[Inject]
		public CollectQuestRewardsConfirmSignal CollectQuestRewardsConfirmSignal { get; set; }

		[Inject]
		public CollectQuestRewardsSignal CollectQuestRewardsSignal { get; set; }

		[Inject]
		public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

		protected override void OnDialogRegister()
		{
			View.CollectRewards += OnCollectRewards;

			// This listener hears every collect-rewards confirmation, since the VO's quest is not
			// compared with this dialog's quest.
			CollectQuestRewardsConfirmSignal.AddListener(OnCollectQuestRewardsConfirm);
		}

		protected override void OnDialogRemove()
		{
			View.CollectRewards -= OnCollectRewards;

			CollectQuestRewardsConfirmSignal.RemoveListener(OnCollectQuestRewardsConfirm);
		}

		protected override void OnPropertiesUpdate(RetentionChestPveDialogPropertiesVO newScreenProperties)
		{
			// Each properties update re-initializes the view from the new quest, which also
			// replaces the quest id that a later collect click sends.
			View.Init(newScreenProperties.Quest);
		}

		private void OnCollectQuestRewardsConfirm(CollectQuestRewardsConfirmVO vo, CommandStatusEnum responseStatus)
		{
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_info_rewardsCollected"));
					Close();
					break;
				default:
					// On any status other than Success the dialog stays open, and only a warning
					// is logged.
					GGLog.LogWarning("Couldn't collect retention chest: " + responseStatus, LogMessageType.UserInterface);
					break;
			}
		}

		private void OnCollectRewards(int questId)
		{
			CollectQuestRewardsSignal.Dispatch(new CollectQuestRewardsVO { QuestId = questId });
		}
	}
}
