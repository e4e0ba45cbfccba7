/*
 * Runs the demolish confirmation dialog. A yes tap sends one demolish request for the slot id the
 * view passes in. The server confirm closes the dialog and adds a warning dialog when the status
 * is NoResourceProductionBuildingsLeft.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
	using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
	using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
	using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.view.signals.server;
	using com.elroria.actionRTS.ui.enums;
	using com.elroria.actionRTS.ui.view.mediators;
	using com.elroria.actionRTS.ui.vos;
	using com.elroria.actionRTS.commons.ui.utils;

	public class DemolishConfirmationDialogMediator : DialogMediator<DemolishConfirmationDialogView, DemolishConfirmationDialogPropertiesVO>
	{
		/// <summary>
		/// Set when a request is sent and cleared on the confirm, so repeated yes taps before the
		/// answer send only one DemolishBuildingSignal.
		/// </summary>
		private bool isRequestInProgress;

		[Inject]
		public DemolishBuildingSignal DemolishBuildingSignal { get; set; }

		[Inject]
		public DemolishBuildingConfirmSignal DemolishBuildingConfirmSignal { get; set; }

		protected override void OnDialogRegister()
		{
			// The view's close action goes straight to base.Close; the yes action receives the
			// slot id from the view.
			this.View.InitDialog(new UnityEngine.Events.UnityAction(base.Close), new UnityEngine.Events.UnityAction<int>(OnYesButtonTapped));
			DemolishBuildingConfirmSignal.AddListener(OnDemolishConfirm);
		}

		protected override void OnDialogRemove()
		{
			DemolishBuildingConfirmSignal.RemoveListener(OnDemolishConfirm);
		}

		protected override void OnPropertiesUpdate(DemolishConfirmationDialogPropertiesVO newScreenProperties)
		{
			this.View.SetProperties(newScreenProperties);
		}

		private void OnYesButtonTapped(int slotId)
		{
			if (!isRequestInProgress)
			{
				DemolishBuildingSignal.Dispatch(slotId);
				isRequestInProgress = true;
			}
		}

		private void OnDemolishConfirm(DemolishBuildingConfirmVO vo, CommandStatusEnum status)
		{
			// The dialog closes on every status; only NoResourceProductionBuildingsLeft adds a
			// forced-foreground warning built from the given text keys.
			isRequestInProgress = false;
			base.Close();
			if (status == CommandStatusEnum.NoResourceProductionBuildingsLeft)
			{
				OpenDialogVO openVO = DialogUtil.GetWarningDialogOpenVo("alert_demolish_LastResourceBuilding", "generic_button_okay", null);
				this.OpenDialogSignal.Dispatch(openVO, DialogPriority.ForceForeground);
			}
		}
	}
}
