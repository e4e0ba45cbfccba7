using System.Collections.Generic;

using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.ggLog;

using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
	/// <summary>
	/// Mediates the confirmation dialog for starting an upgrade of either a defensive item or the
	/// main building, and reacts to the server's answer by closing, offering purchases, or showing
	/// the busy dialog.
	/// </summary>
	public class StartUpgradeItemDialogMediator : DialogMediator<ConstructionConfirmationDialogView, ConstructionConfirmationDialogPropertiesVO>
	{
		/// <summary>
		/// Signal to close a panel.
		/// </summary>
		[Inject]
		public ClosePanelSignal ClosePanelSignal { get; set; }

		/// <summary>
		/// Signals to open a busy dialog for construction (if an upgrade is already in progress).
		/// OCC-68954
		/// </summary>
		[Inject]
		public OpenConstructionBusyDialogSignal OpenConstructionBusyDialogSignal { get; set; }

		/// <summary>
		/// Signal to open a premium currency shop.
		/// </summary>
		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

		/// <summary>
		/// Signal to confirm "start upgrading base part" request.
		/// </summary>
		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

		/// <summary>
		/// Signal to request (server) start of upgrading main base for player.
		/// </summary>
		[Inject]
		public StartBuildingUpgradeSignal StartBuildingUpgradeSignal { get; set; }

		/// <summary>
		/// Signal to confirm "Start defense item upgrade" request.
		/// </summary>
		[Inject]
		public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal { get; set; }

		/// <summary>
		/// Signal to request (server) upgrading an existing building for player.
		/// </summary>
		[Inject]
		public StartUpgradeItemSignal StartUpgradeItemSignal { get; set; }

		/// <summary>
		/// Called when mediator registered
		/// </summary>
		protected override void OnDialogRegister()
		{
			#region Communication answers
			// Both confirm signals are listened to because StartUpgrade sends either the building
			// or the item request, and each answers on its own signal.
			this.StartUpgradeItemConfirmSignal.AddListener(this.OnStartUpgradeItemConfirm);
			this.StartBuildingUpgradeConfirmSignal.AddListener(this.OnStartBuildingUpgradeConfirm);
			#endregion

			// hook up view buttons
			this.View.SetCallbacks(this.OnBack, this.OnCancel, this.OnBuild);
			// This subscription must be undone in OnDialogRemove, otherwise the view would keep
			// calling into a removed mediator.
			this.View.InstantBuild += this.OnInstantBuild;
		}

		/// <summary>
		/// Called when mediator being removed.
		/// </summary>
		protected override void OnDialogRemove()
		{
			this.View.InstantBuild -= this.OnInstantBuild;

			this.StartUpgradeItemConfirmSignal.RemoveListener(this.OnStartUpgradeItemConfirm);
			this.StartBuildingUpgradeConfirmSignal.RemoveListener(this.OnStartBuildingUpgradeConfirm);
		}

		/// <summary>
		/// Called when dialog properties changed.
		/// </summary>
		/// <param name="newScreenProperties">New screen properties.</param>
		protected override void OnPropertiesUpdate(ConstructionConfirmationDialogPropertiesVO newScreenProperties)
		{
			this.View.SetProperties(newScreenProperties);
		}

		/// <summary>
		/// Called when user wants to close this dialog.
		/// </summary>
		private void OnBack()
		{
			this.Close();
		}

		/// <summary>
		/// Called when user clicks button to build/upgrade.
		/// </summary>
		private void OnBuild()
		{
			this.TriggerBuildSignal();
		}

		/// <summary>
		/// Called when user clicks button to cancel building/upgrading.
		/// </summary>
		private void OnCancel()
		{
			this.Close();
		}

		/// <summary>
		/// Called when user clicks button to instantly build/upgrade.
		/// OCC-66379
		/// </summary>
		private void OnInstantBuild()
		{
			this.TriggerBuildSignal(true);
		}

		/// <summary>
		/// Called when not enough gold was available.
		/// This is basically an opportunity to inform the user by opening the "not enough hg" dialog.
		/// </summary>
		/// <param name="costs"> All available costs for this command. </param>
		private void OnNotEnoughHardCurrency(List<CostInfoPropertiesVO> costs)
		{
			// Only an insufficient cost with this resource id triggers the dialog; if none
			// matches, nothing opens and the player just sees the waiting panel close.
			CostInfoPropertiesVO hardCurrency = costs.Find(cost => cost.IsSufficient == false && cost.ResourceId == 101000001);

			if (hardCurrency != null)
			{
				OpenDialogVO info = new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"),
					                new MissingHCDialogPropertiesVO()
					                {
						MissingHardCurrency = hardCurrency.MissingAmount,
						OnBuyHardCurrency = delegate()
						                    {
							OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.UpgradeBuilding, ShopTypeEnum.HardCurrencyShop);
						},
					                });
				// ForceForeground keeps the purchase dialog above this confirmation dialog, which
				// stays open underneath.
				OpenDialogSignal.Dispatch(info, DialogPriority.ForceForeground);
			}
		}

		/// <summary>
		/// Called when not enough resources were available.
		/// This basically gives the user an opportunity to cancel upgrade or buy resources with HG.
		/// </summary>
		/// <param name="costs"> Missing costs for this command. </param>
		/// <param name="isInstantUpgrade">"true" if the user wants to make an instant build upgrade; otherwise, false.</param>
		private void OnNotEnoughResources(List<CostInfoPropertiesVO> costs, bool isInstantUpgrade)
		{
			// Either resource may be absent from the list, so each missing amount falls back to 0
			// below.
			CostInfoPropertiesVO steel = costs.Find(cost => cost.IsSufficient == false && cost.ResourceId == 101000003);
			CostInfoPropertiesVO oil = costs.Find(cost => cost.IsSufficient == false && cost.ResourceId == 101000002);
			OpenDialogVO info = new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog", "Default"),
				                new MissingResourcesDialogPropertiesVO()
				                {
					MissingFuelAmount = oil != null ? oil.MissingAmount : 0,
					MissingSteelAmount = steel != null ? steel.MissingAmount : 0,
					OnTapBuyForHardCurrency = delegate(CommandStatusEnum cmdStatus)
					                          {
						// The upgrade is retried only after a successful purchase; any other
						// status leaves this dialog open so the player can cancel.
						if (cmdStatus == CommandStatusEnum.Success)
						{
							// Close runs before the retry, so the retry answer arrives after this
							// dialog has started closing and its confirm handling does not depend
							// on the dialog still being shown.
							this.Close();
							// The retry skips TriggerBuildSignal, so no waiting panel is opened
							// for it, and it keeps the original instant flag taken from the server
							// reply.
							this.StartUpgrade(isInstantUpgrade);
						}
					},
				                });
			OpenDialogSignal.Dispatch(info, DialogPriority.ForceForeground);
		}

		// OCC-68954
		/// <summary>
		/// Called when the server answers a request to start upgrading the main building.
		/// </summary>
		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
		{
			// The waiting panel opened by TriggerBuildSignal is closed first, whatever the status,
			// so it never stays up after an answer.
			this.ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
			switch (status)
			{
				case CommandStatusEnum.Success:
					this.OnUpgradeStarted();
					break;
				case CommandStatusEnum.NotEnoughHardCurrency:
					this.OnNotEnoughHardCurrency(vo.Costs);
					break;
				case CommandStatusEnum.NotEnoughResources:
					this.OnNotEnoughResources(vo.Costs, vo.IsInstant);
					break;
				case CommandStatusEnum.HasOngoingConstruction:
					this.OnUpgradingInProgress();
					break;
				default:
					// Unknown statuses are only logged; the dialog stays open and the player can
					// still cancel.
					GGLog.LogWarning("Unhandled error when player tried to start upgrade: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		/// <summary>
		/// Called when trying to start upgrade of a defensive item.
		/// </summary>
		private void OnStartUpgradeItemConfirm(StartUpgradeItemConfirmVO vo)
		{
			// Same as for the building reply: the waiting panel is always closed before the status
			// is handled.
			this.ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
			switch (vo.Status)
			{
				// Only Success and Failed are handled here; any other status closes the waiting
				// panel and nothing else.
				case CommandStatusEnum.Success:
					this.OnUpgradeStarted();
					break;
				case CommandStatusEnum.Failed:
					switch (vo.Error)
					{
						case StartUpgradeItemConfirmVO.ErrorType.UpgradingInProgress:
							this.OnUpgradingInProgress();
							break;
						case StartUpgradeItemConfirmVO.ErrorType.NotEnoughHardCurrency:
							this.OnNotEnoughHardCurrency(vo.Costs);
							break;
						case StartUpgradeItemConfirmVO.ErrorType.NotEnoughResources:
							this.OnNotEnoughResources(vo.Costs, vo.IsInstant);
							break;
						default:
							GGLog.LogWarning("Unhandled error when player tried to start upgrade: " + vo.Error, LogMessageType.UserInterface);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Called when initiation of the upgrading has been confirmed by the server.
		/// </summary>
		private void OnUpgradeStarted()
		{
			this.Close();
		}

		/// <summary>
		/// OCC-68954
		/// Called when trying to start upgrade of the main building when another one is in progress.
		/// </summary>
		private void OnUpgradingInProgress()
		{
			this.OpenConstructionBusyDialogSignal.Dispatch();
		}

		/// <summary>
		/// Performs chosen upgrade (building vs item).
		/// </summary>
		/// <param name="instantBuild">if set to <c>true</c> [instant build].</param>
		private void StartUpgrade(bool instantBuild)
		{
			ServerEntityKey itemId = this.View.ItemId;
			// This element id marks the main building, which uses its own request signal and
			// reply; every other id is treated as a defensive item.
			if (itemId.EntityToken.ElementId == 120000000)
			{
				this.StartBuildingUpgradeSignal.Dispatch(new StartBuildingUpgradeVO()
				                                         {
					ItemId = this.View.ItemId,
					IsInstant = instantBuild,
				                                         });
			}
			else
			{
				this.StartUpgradeItemSignal.Dispatch(this.View.ItemId, instantBuild);
			}
		}

		/// <summary>
		/// Triggers build signal.
		/// </summary>
		/// <param name="instantBuild">true if the build should be instant; otherwise, false</param>
		private void TriggerBuildSignal(bool instantBuild = false)
		{
			// Open "waiting" panel.
			this.OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading, null));

			// The waiting panel is opened before the request so it is already showing when the
			// reply closes it.
			this.StartUpgrade(instantBuild);
		}
	}
}
