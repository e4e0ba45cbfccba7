/*
 * Drives the dialog that asks the player to confirm joining an alliance. Each properties update
 * hands the view the confirm callback and the alliance entry, then dispatches a request for that
 * alliance's public info. The reply arrives on the confirm signal, which is listened to only
 * between register and remove, and fills in the view's details on success.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators
{
	using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
	using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.views;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.ui.enums;
	using com.elroria.actionRTS.ui.view.mediators;
	using com.elroria.ggLog;

	public class JoinAllianceConfirmationDialogMediator : DialogMediator<JoinAllianceConfirmationDialogView, JoinAllianceConfirmationDialogPropertiesVO>
	{
		#region -->> Signals
		[Inject]
		public GetAlliancePublicInfoConfirmSignal GetAlliancePublicInfoConfirmSignal { get; set; }

		[Inject]
		public GetAlliancePublicInfoSignal GetAlliancePublicInfoSignal { get; set; }
		#endregion

		#region -->> Methods
		protected override void OnDialogRegister()
		{
			this.GetAlliancePublicInfoConfirmSignal.AddListener(this.OnGetAlliancePublicInfoConfirm);
		}

		protected override void OnDialogRemove()
		{
			this.GetAlliancePublicInfoConfirmSignal.RemoveListener(this.OnGetAlliancePublicInfoConfirm);
		}

		protected override void OnPropertiesUpdate(JoinAllianceConfirmationDialogPropertiesVO newScreenProperties)
		{
			View.Init(newScreenProperties.ConfirmationCallback);
			// The basic entry data is shown at once, and the fuller details come later through
			// OnGetAlliancePublicInfoConfirm once the request dispatched below is answered.
			View.SetAllianceInfo(newScreenProperties.AllianceInfo);
			GetAlliancePublicInfoSignal.Dispatch(new GetAlliancePublicInfoVo
			{
				AllianceId = newScreenProperties.AllianceInfo.Id
			});
		}

		private void OnGetAlliancePublicInfoConfirm(GetAlliancePublicInfoConfirmVO vo, CommandStatusEnum status)
		{
			CommandStatusEnum commandStatus = status;
			// Any status other than Success is only logged, so the view keeps the entry data from
			// SetAllianceInfo and never gets the details.
			if (commandStatus != CommandStatusEnum.Success)
			{
				GGLog.LogError("Unexpected error when getting alliance public info: " + status, LogMessageType.UserInterface);
			}
			else
			{
				View.SetAllianceDetails(vo);
			}
		}
		#endregion
	}
}
