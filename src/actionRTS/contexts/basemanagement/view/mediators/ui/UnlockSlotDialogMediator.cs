/*
 * Drives the slot unlock dialog, where a slot can be unlocked with resources or with hard
 * currency. Either choice shows the waiting panel and sends UnlockSlotSignal for the slot id held
 * in PreviousScreenProperties. The confirm handler hides the panel and reacts to the status
 * carried in the confirm VO. Success closes the dialog only when the confirmed slot is this
 * dialog's slot. Shortages open a missing-hard-currency or missing-resources dialog on top.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
	using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
	using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.vos;
	using com.elroria.actionRTS.ui;
	using com.elroria.actionRTS.ui.enums;
	using com.elroria.actionRTS.ui.signals;
	using com.elroria.actionRTS.ui.view.mediators;
	using com.elroria.actionRTS.ui.vos;
	using com.elroria.actionRTS.contexts.main.view.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.network.enums;
	using com.elroria.actionRTS.commons.ui.signals;
	using com.elroria.actionRTS.commons.ui.vos;
	using com.elroria.actionRTS.commons.ui.utils.enums;
	using UnityEngine;
	using UnityEngine.UI;
	using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
	using UnityAction = UnityEngine.Events.UnityAction;
	public class UnlockSlotDialogMediator : DialogMediator<UnlockSlotDialogView, UnlockSlotDialogPropertiesVO>
	{
		[Inject]
		public UnlockSlotSignal UnlockSlotSignal { get; set; }

		[Inject]
		public UnlockSlotConfirmSignal UnlockSlotConfirmSignal { get; set; }

		[Inject]
		public ClosePanelSignal ClosePanelSignal { get; set; }

		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

		protected override void OnDialogRegister()
		{
			// The callbacks are wired in the order back, help, resource unlock, hard-currency
			// unlock.
			this.View.SetCallbacks(new UnityAction(OnBack), new UnityAction(OnHelp), new UnityAction(OnResourcesUnlock), new UnityAction(OnHardCurrencyUnlock));
			this.UnlockSlotConfirmSignal.AddListener(OnUnlockSlotConfirm);
		}

		protected override void OnDialogRemove()
		{
			UnlockSlotConfirmSignal.RemoveListener(OnUnlockSlotConfirm);
		}

		protected override void OnPropertiesUpdate(UnlockSlotDialogPropertiesVO newScreenProperties)
		{
			View.SetProperties(newScreenProperties);
		}

		private void OnBack()
		{
			base.Close();
		}

		private void OnHelp()
		{
		}

		private void OnResourcesUnlock()
		{
			TriggerUnlockSignal(false);
		}

		private void OnHardCurrencyUnlock()
		{
			TriggerUnlockSignal(true);
		}

		private void TriggerUnlockSignal(bool isUnlockForHardCurrency)
		{
			// The waiting panel opened here is closed at the start of OnUnlockSlotConfirm.
			this.OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading, null));
			// The slot id is read from base.PreviousScreenProperties, the same source the confirm
			// handler compares against and the retry reuses.
			this.UnlockSlotSignal.Dispatch(base.PreviousScreenProperties.SlotId, isUnlockForHardCurrency);
		}

		private void OnUnlockSlotConfirm(ServerCommandStatus status, UnlockSlotConfirmVO confirmVo)
		{
			ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
			// The switch reads confirmVo.Status, not the status parameter. Statuses not listed
			// only hide the waiting panel and leave the dialog open.
			switch (confirmVo.Status)
			{
			case CommandStatusEnum.Success:
				// Closes only when the confirm is for this dialog's slot, since the listener
				// receives every unlock confirm while the dialog is registered.
				if (PreviousScreenProperties.SlotId == confirmVo.SlotModel.SlotID)
				{
					Close();
				}
				break;
			case CommandStatusEnum.NotEnoughHardCurrency:
			{
				// With no insufficient cost of this id, no dialog opens and the status has no
				// further effect.
				CostInfoPropertiesVO hardCurrencyShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000001);
				if (hardCurrencyShortage != null)
				{
					OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new com.elroria.actionRTS.commons.ui.vos.MissingHCDialogPropertiesVO
					{
						MissingHardCurrency = hardCurrencyShortage.MissingAmount,
						OnBuyHardCurrency = delegate
						{
							OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.UnlockBuildingSlot, ShopTypeEnum.HardCurrencyShop);
						}
					}), DialogPriority.ForceForeground);
				}
				break;
			}
			case CommandStatusEnum.NotEnoughResources:
			{
				// Missing amounts default to 0 when no matching insufficient cost exists, so the
				// dialog opens even if only one resource is short.
				CostInfoPropertiesVO fuelShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000002);
				CostInfoPropertiesVO steelShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000003);
				OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog", "Default"), new com.elroria.actionRTS.commons.ui.vos.MissingResourcesDialogPropertiesVO
				{
					MissingFuelAmount = ((fuelShortage == null) ? 0 : fuelShortage.MissingAmount),
					MissingSteelAmount = ((steelShortage == null) ? 0 : steelShortage.MissingAmount),
					OnTapBuyForHardCurrency = delegate(CommandStatusEnum cmdStatus)
					{
						// When the missing-resources dialog reports Success through this callback,
						// the unlock is sent again for the same slot with the original
						// IsUnlockForHardCurrency flag from the confirm; other statuses do
						// nothing.
						if (cmdStatus == CommandStatusEnum.Success)
						{
							UnlockSlotSignal.Dispatch(base.PreviousScreenProperties.SlotId, confirmVo.IsUnlockForHardCurrency);
						}
					}
				}), DialogPriority.ForceForeground);
				break;
			}
			}
		}
	}
}
