/*
 * Keeps the PvP retention chest view in step with the server. Each refresh dispatches a fetch
 * signal, and the confirm reply re-initializes the view with times, progress and rewards.
 * Refreshes happen on register, after a successful collect, and when the view reports that the
 * current chest expired or that the next one is starting. Collect clicks go out as a collect
 * signal, and the status that comes back picks the alert to show.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.cheats;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.ggLog;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.mediators
{
	public class RetentionChestPvpMediator : Mediator
	{
		[Inject]
		public CollectPvpRetentionChestConfirmSignal CollectPvpRetentionChestConfirmSignal { get; set; }

		[Inject]
		public CollectPvpRetentionChestSignal CollectPvpRetentionChestSignal { get; set; }

		[Inject]
		public GetPvpRetentionChestConfirmSignal GetPvpRetentionChestConfirmSignal { get; set; }

		[Inject]
		public GetPvpRetentionChestSignal GetPvpRetentionChestSignal { get; set; }


		[Inject]
		public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

		[Inject]
		public RetentionChestPvpView View { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			CollectPvpRetentionChestConfirmSignal.AddListener(OnCollectPvpRetentionChestConfirm);
			GetPvpRetentionChestConfirmSignal.AddListener(OnGetPvpRetentionChestConfirm);

			View.Collect += OnCollect;
			View.CurrentChestExpired += OnCurrentChestExpired;
			View.NextChestStarting += OnNextChestStarting;

			// The first fetch is sent only after the listeners are added, so the reply is heard
			// even if it arrives during this call.
			UpdateChest();
		}

		public override void OnRemove()
		{
			base.OnRemove();

			// Removal mirrors registration, taking off both signal listeners and all three view
			// events.
			CollectPvpRetentionChestConfirmSignal.RemoveListener(OnCollectPvpRetentionChestConfirm);
			GetPvpRetentionChestConfirmSignal.RemoveListener(OnGetPvpRetentionChestConfirm);

			View.Collect -= OnCollect;
			View.CurrentChestExpired -= OnCurrentChestExpired;
			View.NextChestStarting -= OnNextChestStarting;
		}

		private void OnCollect()
		{
			CollectPvpRetentionChestSignal.Dispatch();
		}

		private void OnCollectPvpRetentionChestConfirm(EmptyConfirmVo vo, CommandStatusEnum requestStatus)
		{
			switch (requestStatus)
			{
				case CommandStatusEnum.Success:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_info_rewardsCollected"));
					// After a successful collect, the chest state is fetched again so the view
					// shows the updated state.
					UpdateChest();
					break;
				// Statuses other than Success and NotCollectible show no alert.
				case CommandStatusEnum.NotCollectible:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_warning_requirementsMissing"));
					break;
			}
		}

		private void OnCurrentChestExpired()
		{
			UpdateChest();
		}

		private void OnGetPvpRetentionChestConfirm(GetPvpRetentionChestConfirmVO vo, CommandStatusEnum responseStatus)
		{
			switch (responseStatus)
			{
				case CommandStatusEnum.Success:
					// The times are passed on as the command computed them; for a received chest,
					// start and finish are equal.
					View.Init(vo.StartTime, vo.FinishTime, vo.Rewards, vo.CurrentValue, vo.RequiredValue);
					break;
				default:
					// On failure the view keeps what it showed before, and only an error is
					// logged.
					GGLog.LogError("Unknown error when trying to get pvp chest: " + responseStatus, LogMessageType.UserInterface);
					break;
			}
		}

		private void OnNextChestStarting()
		{
			UpdateChest();
		}

		private void UpdateChest()
		{
			GetPvpRetentionChestSignal.Dispatch();
		}
	}
}
