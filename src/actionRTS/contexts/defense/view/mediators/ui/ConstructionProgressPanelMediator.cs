/*
 * Keeps a panel of construction and upgrade progress bars in step with server confirmations. Each
 * properties update clears the view and rebuilds it from the given item list. After that, each
 * confirm signal passes the affected item to UpdateItemProgressBar, which shows or removes its bar
 * depending on the item's construction state. Listeners are added in OnPanelRegister and removed
 * one for one in OnPanelRemove. All bars are hidden while a panel with asset id "ContextMenuPanel"
 * is open and shown again when it closes.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.network.enums;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
	public class ConstructionProgressPanelMediator : PanelMediator<ConstructionProgressPanelView, ConstructionProgressPanelPropertiesVO>
	{
		[Inject]
		public ClosePanelConfirmSignal ClosePanelConfirmSignal { get; set; }

		[Inject]
		public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

		[Inject]
		public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

		[Inject]
		public OpenPanelConfirmSignal OpenPanelConfirmSignal { get; set; }

		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

		[Inject]
		public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal { get; set; }

		protected override void OnPanelRegister()
		{
			// The start-upgrade-item signal is handled by OnStartBuildingConstructionConfirm; the
			// removal below must name that same handler.
			StartUpgradeItemConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
			FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
			FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
			StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
			OpenPanelConfirmSignal.AddListener(OnOpenPanelConfirm);
			ClosePanelConfirmSignal.AddListener(OnClosePanelConfirm);
		}

		/// <summary>
		/// Each RemoveListener must match an AddListener above; a missed one leaves the signal
		/// calling into this mediator after the panel is gone.
		/// </summary>
		protected override void OnPanelRemove()
		{
			StartUpgradeItemConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
			FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
			FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
			StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
			OpenPanelConfirmSignal.RemoveListener(OnOpenPanelConfirm);
			ClosePanelConfirmSignal.RemoveListener(OnClosePanelConfirm);
		}

		protected override void OnPropertiesUpdate(ConstructionProgressPanelPropertiesVO newScreenProperties)
		{
			// Clean runs before the loop so the view holds only bars for items in the new list.
			View.Clean();

			for (int i = 0; i < newScreenProperties.ConstructionItems.Count; i++)
			{
				UpdateItemProgressBar(newScreenProperties.ConstructionItems[i]);
			}
		}

		private void OnClosePanelConfirm(OpenPanelVO closePanelVO)
		{
			// Only this asset id affects the bars; closing any other panel is ignored here,
			// mirroring OnOpenPanelConfirm.
			if (closePanelVO.Id.AssetId == "ContextMenuPanel")
			{
				View.ShowAll();
			}
		}

		/// <summary>
		/// Neither status is checked here, so the bar is refreshed from the building's current
		/// state whatever the outcome.
		/// </summary>
		private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO vo)
		{
			UpdateItemProgressBar(vo.Slot.Building as IContextMenuItemModel);
		}

		private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus)
		{
			UpdateItemProgressBar(confirmVo.UpgradingItem as IContextMenuItemModel);
		}

		private void OnOpenPanelConfirm(OpenPanelVO openPanelVO)
		{
			if (openPanelVO.Id.AssetId == "ContextMenuPanel")
			{
				View.HideAll();
			}
		}

		private void OnStartBuildingConstructionConfirm(StartUpgradeItemConfirmVO confirmVO)
		{
			if (confirmVO.Status == CommandStatusEnum.Success)
			{
				// If the item is not an IContextMenuItemModel, the cast yields null and
				// UpdateItemProgressBar returns without touching the view.
				UpdateItemProgressBar(confirmVO.UpgradingItem as IContextMenuItemModel);
			}
		}

		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status)
		{
			if (status == CommandStatusEnum.Success)
			{
				UpdateItemProgressBar(vo.Slot.Building as IContextMenuItemModel);
			}
		}

		private void UpdateItemProgressBar(IContextMenuItemModel constructionItem)
		{
			// The null check also covers failed `as` casts from every handler.
			if (constructionItem == null)
			{
				return;
			}

			// For example, a building still in progress gets its bar updated; once its state is
			// back to None, its bar is removed.
			if (constructionItem.ConstructionState != PlayerBaseConstructionState.None)
			{
				View.UpdateProgress(constructionItem);
			}
			else
			{
				View.RemoveProgress(constructionItem);
			}
		}
	}
}
