/*
 * Keeps the construction progress panel in step with building slots. A properties update rebuilds
 * every entry from scratch. In between, server confirmations for starting construction, starting
 * an upgrade and finishing construction update single entries. An entry is shown while its
 * construction state is anything but None and removed once it is None. The whole panel hides while
 * the panel with asset id ContextMenuPanel is open and shows again when that panel closes.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
	using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
	using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.vos;
	using com.elroria.actionRTS.ui.controller.signals;
	using com.elroria.actionRTS.ui.vos;
	using com.elroria.network.enums;
	using com.elroria.actionRTS.ui.view.mediators;
	using ContextMenuConstructionItemModel = com.elroria.actionRTS.commons.model.IContextMenuItemModel;
	using PlayerBaseConstructionState = com.elroria.actionRTS.contexts.main.enums.PlayerBaseConstructionState;

	public class ConstructionProgressPanelMediator : PanelMediator<ConstructionProgressPanelView, ConstructionProgressPanelPropertiesVO>
	{
		[Inject]
		public StartBuildingConstructionConfirmSignal StartBuildingConstructionConfirmSignal { get; set; }

		[Inject]
		public StartBuildingUpgradeConfirmSignal StartBuildingUpgradeConfirmSignal { get; set; }

		[Inject]
		public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

		[Inject]
		public OpenPanelConfirmSignal OpenPanelConfirmSignal { get; set; }

		[Inject]
		public ClosePanelConfirmSignal ClosePanelConfirmSignal { get; set; }

		protected override void OnPanelRegister()
		{
			this.StartBuildingConstructionConfirmSignal.AddListener(OnStartBuildingConstructionConfirm);
			this.StartBuildingUpgradeConfirmSignal.AddListener(OnStartBuildingUpgradeConfirm);
			this.FinishBuildingConstructionConfirmSignal.AddListener(OnFinishBuildingConstructionConfirm);
			this.OpenPanelConfirmSignal.AddListener(OnOpenPanelConfirm);
			this.ClosePanelConfirmSignal.AddListener(OnClosePanelConfirm);
		}

		protected override void OnPanelRemove()
		{
			this.StartBuildingConstructionConfirmSignal.RemoveListener(OnStartBuildingConstructionConfirm);
			this.StartBuildingUpgradeConfirmSignal.RemoveListener(OnStartBuildingUpgradeConfirm);
			this.FinishBuildingConstructionConfirmSignal.RemoveListener(OnFinishBuildingConstructionConfirm);
			this.OpenPanelConfirmSignal.RemoveListener(OnOpenPanelConfirm);
			this.ClosePanelConfirmSignal.RemoveListener(OnClosePanelConfirm);
		}

		protected override void OnPropertiesUpdate(ConstructionProgressPanelPropertiesVO newScreenProperties)
		{
			// Clears all entries first so items missing from the new list do not linger, then adds
			// each one back through OnSlotUpdate.
			this.View.Clean();
			for (int i = 0; i < newScreenProperties.ConstructionItems.Count; i++)
			{
				OnSlotUpdate(newScreenProperties.ConstructionItems[i]);
			}
		}

		private void OnStartBuildingConstructionConfirm(StartBuildingConstructionConfirmVO confirmVO, CommandStatusEnum status)
		{
			// Only successful starts touch the panel here, whereas the upgrade and finish handlers
			// update the entry whatever the status.
			if (status == CommandStatusEnum.Success)
			{
				// The as-cast yields null when the slot's building is not a
				// ContextMenuConstructionItemModel, and OnSlotUpdate then ignores it.
				OnSlotUpdate(confirmVO.Slot.Building as ContextMenuConstructionItemModel);
			}
		}

		private void OnFinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO confirmVO)
		{
			OnSlotUpdate(confirmVO.Slot.Building as ContextMenuConstructionItemModel);
		}

		private void OnStartBuildingUpgradeConfirm(StartBuildingUpgradeConfirmVO confirmVO, CommandStatusEnum status)
		{
			OnSlotUpdate(confirmVO.Slot.Building as ContextMenuConstructionItemModel);
		}

		private void OnOpenPanelConfirm(OpenPanelVO openPanelVO)
		{
			// Only the AssetId is compared; the other part of the screen identifier is not
			// checked.
			if (openPanelVO.Id.AssetId == "ContextMenuPanel")
			{
				View.HideAll();
			}
		}

		private void OnClosePanelConfirm(OpenPanelVO closePanelVO)
		{
			if (closePanelVO.Id.AssetId == "ContextMenuPanel")
			{
				View.ShowAll();
			}
		}

		private void OnSlotUpdate(ContextMenuConstructionItemModel constructionItem)
		{
			// Null entries come from the as-casts in the confirm handlers and are skipped without
			// touching the view.
			if (constructionItem == null)
			{
				return;
			}
			// Any state other than None keeps or refreshes the entry; None means the slot no
			// longer has construction to show.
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
