/*
 * Mediates the building confirmation dialog for both new construction and upgrades. The view's
 * build, instant-build, back and cancel actions become construction or upgrade request signals.
 * The matching server confirm signals are handled here as well. A build tap shows the waiting
 * panel and dispatches the request. The confirm handler hides that panel and, through
 * ProcessConfirmSignal, either closes the dialog or opens a busy, missing-hard-currency or
 * missing-resources dialog. The view's IsUpgrade flag decides which request is sent and what Back
 * does.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
	using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
	using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
	using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.enums;
	using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
	using com.elroria.actionRTS.contexts.main.vos;
	using com.elroria.actionRTS.contexts.main.view.signals.server;
	using com.elroria.actionRTS.localization.vos;
	using com.elroria.actionRTS.ui;
	using com.elroria.actionRTS.ui.enums;
	using com.elroria.actionRTS.ui.signals;
	using com.elroria.actionRTS.ui.view.mediators;
	using com.elroria.actionRTS.ui.vos;
	using com.elroria.actionRTS.commons.ui.signals;
	using com.elroria.actionRTS.commons.ui.utils.enums;
	using com.elroria.ggLog;
	using PlayerBaseConstructionState = com.elroria.actionRTS.contexts.main.enums.PlayerBaseConstructionState;
	using MissingHCDialogPropertiesVO = com.elroria.actionRTS.commons.ui.vos.MissingHCDialogPropertiesVO;
	using MissingResourcesDialogPropertiesVO = com.elroria.actionRTS.commons.ui.vos.MissingResourcesDialogPropertiesVO;
	using UnityAction = UnityEngine.Events.UnityAction;
	public class ConstructionConfirmationDialogMediator : DialogMediator<ConstructionConfirmationDialogView, ConstructionConfirmationDialogPropertiesVO>
	{
		[Inject]
		public OpenBuildingSelectionDialogSignal OpenBuildingSelectionDialogSignal { get; set; }

		[Inject]
		public StartBuildingConstructionSignal StartBuildingConstructionSignal { get; set; }

		[Inject]
		public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

		[Inject]
		public StartBuildingUpgradeSignal StartBuildingUpgradeSignal { get; set; }

		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

		[Inject]
		public OpenConstructionBusyDialogSignal OpenConstructionBusyDialogSignal { get; set; }

		[Inject]
		public ClosePanelSignal ClosePanelSignal { get; set; }

		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

		protected override void OnDialogRegister()
		{
			// Confirm listeners are added here and removed in OnDialogRemove, so the handlers run
			// for each confirm dispatch only while this dialog is registered, whoever sent the
			// request.
			this.StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
			this.StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
			// The callbacks are passed in the order back, cancel, build; instant build arrives
			// separately through the view's InstantBuild event, which is unsubscribed again in
			// OnDialogRemove.
			this.View.SetCallbacks(new UnityAction(OnBack), new UnityAction(OnCancel), new UnityAction(OnBuild));
			this.View.InstantBuild += OnInstantBuild;
		}

		protected override void OnDialogRemove()
		{
			this.View.InstantBuild -= OnInstantBuild;
			this.StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
			this.StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
		}

		protected override void OnPropertiesUpdate(ConstructionConfirmationDialogPropertiesVO newScreenProperties)
		{
			this.View.SetProperties(newScreenProperties);
		}

		private void OnStartBuildingConstructionConfirm(StartBuildingConstructionConfirmVO confirmVo, CommandStatusEnum status)
		{
			// Hides the waiting panel that TriggerBuildSignal opened, before the status is looked
			// at, so it disappears on success and on every failure.
			ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
			// The delegate is handed on as the missing-resources dialog's OnTapBuyForHardCurrency
			// callback. When that dialog reports Success, this dialog closes and the same
			// construction is requested again with the view's level id, slot id and the IsInstant
			// flag from this confirm. Any other status does nothing.
			ProcessConfirmSignal(confirmVo, status, delegate(CommandStatusEnum cmdStatus)
			{
				if (cmdStatus != CommandStatusEnum.Success)
				{
					return;
				}
				Close();
				StartBuildingConstructionSignal.Dispatch(new StartBuildingConstructionVO
				{
					BuildingLevelID = View.BuildingLevelId,
					SlotID = View.SlotId,
					IsInstant = confirmVo.IsInstant
				});
			}, ClickSourceIdConstants.ConstructBuilding);
		}

		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO confirmVo, CommandStatusEnum status)
		{
			ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
			// Same flow as the construction handler, except that a successful retry re-sends the
			// upgrade for the view's ItemId.
			ProcessConfirmSignal(confirmVo, status, delegate(CommandStatusEnum cmdStatus)
			{
				if (cmdStatus != CommandStatusEnum.Success)
				{
					return;
				}
				Close();
				StartBuildingUpgradeSignal.Dispatch(new StartBuildingUpgradeVO
				{
					ItemId = View.ItemId,
					IsInstant = confirmVo.IsInstant
				});
			}, ClickSourceIdConstants.UpgradeBuilding);
		}

		/// <summary>
		/// Shared by construction and upgrade: it turns a confirm status into the follow-up UI.
		/// clickSourceId is only used for the shop opened from the missing-hard-currency dialog,
		/// and the callback is only used in the missing-resources case.
		/// </summary>
		private void ProcessConfirmSignal(BaseBuildingConstructionUpgradeVO confirmVo, CommandStatusEnum status, UnityEngine.Events.UnityAction<CommandStatusEnum> onTapBuyForHardCurrencyCallback, int clickSourceId)
		{
			switch (status)
			{
			case CommandStatusEnum.Success:
				Close();
				break;
			case CommandStatusEnum.HasOngoingConstruction:
				OpenConstructionBusyDialogSignal.Dispatch();
				break;
			case CommandStatusEnum.NotEnoughHardCurrency:
			{
				// List.Find returns the first cost that is both insufficient and has this resource
				// id, or null. With null, no dialog opens and the status has no further effect.
				CostInfoPropertiesVO hardCurrencyShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000001L);
				if (hardCurrencyShortage != null)
				{
					OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new com.elroria.actionRTS.commons.ui.vos.MissingHCDialogPropertiesVO
					{
						MissingHardCurrency = hardCurrencyShortage.MissingAmount,
						OnBuyHardCurrency = delegate
						{
							OpenShopDialogSignal.Dispatch(clickSourceId, ShopTypeEnum.HardCurrencyShop);
						}
					}), DialogPriority.ForceForeground);
				}
				break;
			}
			case CommandStatusEnum.NotEnoughResources:
			{
				// Each shortage falls back to 0 when no insufficient cost with that id exists, so
				// the dialog still opens when only one is short. For example, if only fuelShortage
				// is found with MissingAmount 50, the dialog shows fuel 50 and steel 0.
				CostInfoPropertiesVO fuelShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000002);
				CostInfoPropertiesVO steelShortage = confirmVo.Costs.Find((CostInfoPropertiesVO cost) => !cost.IsSufficient && cost.ResourceId == 101000003);
				OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog", "Default"), new com.elroria.actionRTS.commons.ui.vos.MissingResourcesDialogPropertiesVO
				{
					MissingFuelAmount = ((fuelShortage == null) ? 0 : fuelShortage.MissingAmount),
					MissingSteelAmount = ((steelShortage == null) ? 0 : steelShortage.MissingAmount),
					OnTapBuyForHardCurrency = onTapBuyForHardCurrencyCallback
				}), DialogPriority.ForceForeground);
				break;
			}
			// Any other status, including ones this switch does not list, only logs a warning and
			// leaves the dialog open.
			default:
				GGLog.LogWarning("Unhandled confirm status when handling building upgrade/construction start: " + status, LogMessageType.UserInterface);
				break;
			}
		}

		/// <summary>
		/// For a new construction, Back reopens the building selection for the same slot; for an
		/// upgrade it only closes.
		/// </summary>
		private void OnBack()
		{
			Close();
			if (!this.View.IsUpgrade)
			{
				this.OpenBuildingSelectionDialogSignal.Dispatch(this.View.SlotId);
			}
		}

		private void OnBuild()
		{
			TriggerBuildSignal(false);
		}

		private void OnInstantBuild()
		{
			TriggerBuildSignal(true);
		}

		/// <summary>
		/// Opens the waiting panel on the loading layer before dispatching; the confirm handlers
		/// close it again. Upgrades are identified by the view's ItemId, new buildings by level id
		/// plus slot id.
		/// </summary>
		private void TriggerBuildSignal(bool instantBuild = false)
		{
			this.OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading, null));
			if (this.View.IsUpgrade)
			{
				this.StartBuildingUpgradeSignal.Dispatch(new StartBuildingUpgradeVO
				{
					ItemId = this.View.ItemId,
					IsInstant = instantBuild
				});
			}
			else
			{
				this.StartBuildingConstructionSignal.Dispatch(new StartBuildingConstructionVO
				{
					BuildingLevelID = this.View.BuildingLevelId,
					SlotID = this.View.SlotId,
					IsInstant = instantBuild
				});
			}
		}

		private void OnCancel()
		{
			Close();
		}
	}
}
