using System.Collections;
using System.Collections.Generic;

using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
	/// <summary>
	/// Mediates the dialog shown while a construction is running; it counts down the remaining
	/// time, recalculates the premium skip cost, and can finish the upgrade instantly.
	/// </summary>
	public class UpgradingInProgressDialogMediator : DialogMediator<ConstructionBusyDialogView, ConstructionBusyDialogPropertiesVO>
	{
		/// <summary>
		/// Reference to the FormulaService.
		/// </summary>
		[Inject]
		public IFormulaService FormulaService { get; set; }

		/// <summary>
		/// Reference to the ResourcesService.
		/// </summary>
		[Inject]
		public IResourcesService ResourcesService { get; set; }

		/// <summary>
		/// Signal to request (server) instant-upgrade of item.
		/// </summary>
		[Inject]
		public FinishItemUpgradeSignal FinishItemUpgradeSignal { get; set; }

		/// <summary>
		/// Confirmation for finish item upgrade.
		/// </summary>
		[Inject]
		public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

		/// <summary>
		/// Signal to close a panel.
		/// </summary>
		[Inject]
		public ClosePanelSignal ClosePanelSignal { get; set; }

		/// <summary>
		/// Signal to open HG shop dialog.
		/// </summary>
		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

		/// <summary>
		/// Called when mediator registered
		/// </summary>
		protected override void OnDialogRegister()
		{
			#region Communication confirms
			this.FinishItemUpgradeConfirmSignal.AddListener(this.OnFinishItemUpgradeConfirm);
			#endregion

			// hook up view buttons
			this.View.SetCallbacks(this.OnBack, this.OnCancel);
			this.View.InstantFinish += this.OnInstantFinish;
		}

		/// <summary>
		/// Called when mediator being removed.
		/// </summary>
		protected override void OnDialogRemove()
		{
			this.View.InstantFinish -= this.OnInstantFinish;

			this.FinishItemUpgradeConfirmSignal.RemoveListener(this.OnFinishItemUpgradeConfirm);
		}

		/// <summary>
		/// Called when building properties changed.
		/// </summary>
		/// <param name="newScreenProperties">New screen properties.</param>
		protected override void OnPropertiesUpdate(ConstructionBusyDialogPropertiesVO newScreenProperties)
		{
			this.View.SetProperties(newScreenProperties);
			// Each property update restarts the countdown against the new finishing time.
			this.StartUpdateConstructionProgress(newScreenProperties.FinishingTimeInFuture);
		}

		/// <summary>
		/// Called when "instant upgrade" confirmed by the server.
		/// </summary>
		/// <param name="confirmVo">The confirmation data.</param>
		/// <param name="requestStatus">Status of the instant-finish request.</param>
		private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus)
		{
			// The waiting panel opened in OnInstantFinish is closed before the status is looked
			// at.
			this.ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));

			switch (requestStatus)
			{
				case CommandStatusEnum.Success:
					this.Close();
					break;
				// Find returns null if no insufficient cost with this id is present, and reading
				// MissingAmount would then throw.
				case CommandStatusEnum.NotEnoughHardCurrency:
					// show "not enough hg" dialog
					OpenDialogVO info = new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"),
						                new MissingHCDialogPropertiesVO()
						                {
							MissingHardCurrency = confirmVo.Costs.Find(cost => cost.IsSufficient == false && cost.ResourceId == 101000001).MissingAmount,
							OnBuyHardCurrency = delegate()
							                    {
								this.OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.FinishBuilding, ShopTypeEnum.HardCurrencyShop);
							},
						                });
					this.OpenDialogSignal.Dispatch(info, DialogPriority.ForceForeground);
					break;
			}
		}

		/// <summary>
		/// Starts the update construction progress.
		/// </summary>
		/// <param name="finishingTimeInFuture">When the building finishes.</param>
		private void StartUpdateConstructionProgress(float finishingTimeInFuture)
		{
			// Stops any earlier countdown so only one coroutine updates the view.
			this.StopAllCoroutines();
			this.StartCoroutine(this.UpdateConstructionProgress(finishingTimeInFuture, 1.0f));
		}

		/// <summary>
		/// Coroutine to update construction time and cost.
		/// </summary>
		/// <param name="finishingTimeInFuture">The finishing time in future.</param>
		/// <param name="interval">The interval to refresh the display.</param>
		private IEnumerator UpdateConstructionProgress(float finishingTimeInFuture, float interval)
		{
			// The finishing time is on the Time.realtimeSinceStartup clock, so it is unaffected by
			// Time.timeScale and keeps running while the game is paused.
			while (finishingTimeInFuture > Time.realtimeSinceStartup)
			{
				float remainingTime = finishingTimeInFuture - Time.realtimeSinceStartup;
				// Cost and affordability are recomputed on every tick because the skip cost falls
				// as the remaining time shrinks.
				long skipCost = this.FormulaService.CalculateSkipWaitingTimeCost(remainingTime);
				this.View.UpdateInstantFinishCost(skipCost);
				this.View.UpdateHasEnoughResourcesForInstantFinish(skipCost <= this.ResourcesService.GetPlayerHardCurrencyAmount());
				this.View.UpdateTime(remainingTime);

				// One refresh per interval, so with the 1.0f interval the time and cost can lag by
				// up to one second.
				yield return new WaitForSecondsRealtime(interval);
			}

			// OCC-57429: When the remaining time reaches zero, close this dialog.
			this.Close();
		}

		/// <summary>
		/// Called when user wants to close this dialog.
		/// </summary>
		private void OnBack()
		{
			this.Close();
		}

		/// <summary>
		/// Called when user clicks button to cancel instant upgrade.
		/// </summary>
		private void OnCancel()
		{
			this.Close();
		}

		/// <summary>
		/// Called when user clicks button to confirm instant upgrade.
		/// </summary>
		/// <param name="itemId">Key of the entity affected.</param>
		private void OnInstantFinish(ServerEntityKey itemId)
		{
			// show the waiting panel
			this.OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading, null));

			// The true argument requests the instant finish; its reply arrives in
			// OnFinishItemUpgradeConfirm.
			this.FinishItemUpgradeSignal.Dispatch(itemId, true);
		}
	}
}
