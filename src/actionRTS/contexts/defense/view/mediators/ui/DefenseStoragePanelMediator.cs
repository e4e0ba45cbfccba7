/*
 * Keeps the defense storage panel's item buttons in step with defense command results and the
 * placement state. OnPanelRegister hooks the view's button click, seven command-confirmation
 * signals and DefenseStateManager's StateChanged event, and OnPanelRemove undoes each of them. A
 * properties update rebuilds the view from the item list and records every item's total amount in
 * DefenseDAO as last seen; upgrade confirmations do the same after refreshing the buttons.
 * Clicking an available item requests free slots, and a successful slots confirmation starts
 * placing through DefenseStateManager. Placing state highlights the selected storage item, while
 * Default and ContextMenu clear all highlights.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.enums;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
    public class DefenseStoragePanelMediator : PanelMediator<DefenseStoragePanelView, DefenseStoragePanelPropertiesVO>
    {
        /// <summary>
        /// Used for two things: it is handed to View.Init when the panel is built, and it records
        /// the last seen amount of each storage item.
        /// </summary>
        [Inject]
        public IDefenseDAO DefenseDAO { get; set; }

        [Inject]
        public FinishItemUpgradeConfirmSignal FinishItemUpgradeConfirmSignal { get; set; }

        [Inject]
        public GetAvailableSlotsForStorageConfirmSignal GetAvailableSlotsForStorageConfirmSignal { get; set; }

        [Inject]
        public GetAvailableSlotsForStorageSignal GetAvailableSlotsForStorageSignal { get; set; }

        [Inject]
        public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal { get; set; }

        [Inject]
        public PlaceItemConfirmSignal PlaceItemConfirmSignal { get; set; }

        [Inject]
        public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal { get; set; }

        [Inject]
        public RemoveItemConfirmSignal RemoveItemConfirmSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public StartUpgradeItemConfirmSignal StartUpgradeItemConfirmSignal { get; set; }

        protected override void OnPanelRegister()
        {
            // Every subscription here has a matching removal in OnPanelRemove, so a new signal or
            // event must be added to both methods.
            View.ButtonClicked += OnButtonClick;

            PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
            RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
            StartUpgradeItemConfirmSignal.AddListener(OnStartUpgradeItemConfirm);
            FinishItemUpgradeConfirmSignal.AddListener(OnFinishItemUpgradeConfirm);
            PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);
            GetAvailableSlotsForStorageConfirmSignal.AddListener(OnGetAvailableSlotsForStorageConfirm);

            // Subscribing to the singleton's event keeps a reference to this mediator inside the
            // manager until OnPanelRemove takes it off again.
            DefenseStateManager.Instance.StateChanged += OnStateChanged;
        }

        protected override void OnPanelRemove()
        {
            View.ButtonClicked -= OnButtonClick;

            PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
            RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
            StartUpgradeItemConfirmSignal.RemoveListener(OnStartUpgradeItemConfirm);
            FinishItemUpgradeConfirmSignal.RemoveListener(OnFinishItemUpgradeConfirm);
            PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);
            GetAvailableSlotsForStorageConfirmSignal.RemoveListener(OnGetAvailableSlotsForStorageConfirm);

            // The guard skips unsubscribing when the manager instance is already gone, so removal
            // does not throw a NullReferenceException.
            if (DefenseStateManager.Instance != null)
            {
                DefenseStateManager.Instance.StateChanged -= OnStateChanged;
            }
        }

        protected override void OnPropertiesUpdate(DefenseStoragePanelPropertiesVO newScreenProperties)
        {
            // Clean runs before Init so the view is built from this item list alone rather than on
            // top of the buttons from earlier properties.
            View.Clean();
            View.Init(newScreenProperties.Items, DefenseDAO);

            // Storing each TotalAmount as last seen marks the shown amounts as seen; an empty item
            // list records nothing.
            for (int i = 0; i < newScreenProperties.Items.Count; i++)
            {
                IDefenseStorageItemModel itemModel = newScreenProperties.Items[i];
                DefenseDAO.SetLastSeenStorageItemAmount(itemModel.BalancingId, itemModel.TotalAmount);
            }
        }

        private void OnButtonClick(IDefenseStorageItemModel item)
        {
            // Only Available and LayoutLimitReached react to a click; any other status falls
            // through the switch and the click does nothing.
            switch (item.Status)
            {
                case DefenseStorageItemStatus.Available:
                    // Placing does not start here: it starts only when
                    // OnGetAvailableSlotsForStorageConfirm receives a successful result carrying
                    // the free tiles.
                    GetAvailableSlotsForStorageSignal.Dispatch(item.BalancingId);
                    break;
                case DefenseStorageItemStatus.LayoutLimitReached:
                    // The player gets a warning instead of a slot request, because the layout
                    // already holds as many of this item as it allows.
                    ShowTextAlertVO alertVo = new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_placement_limitReached");
                    ShowTextAlertSignal.Dispatch(alertVo);
                    break;
            }
        }

        private void OnFinishItemUpgradeConfirm(FinishItemUpgradeConfirmVO confirmVo, CommandStatusEnum requestStatus)
        {
            // Unlike the other handlers, this one receives the command status as a separate
            // parameter rather than reading it from the VO.
            if (requestStatus == CommandStatusEnum.Success)
            {
                // Buttons are refreshed first and the new amounts are then stored as last seen,
                // matching what OnPropertiesUpdate does for a full rebuild.
                View.UpdateButtons(confirmVo.StorageItems);

                for (int i = 0; i < confirmVo.StorageItems.Count; i++)
                {
                    IDefenseStorageItemModel itemModel = confirmVo.StorageItems[i];
                    DefenseDAO.SetLastSeenStorageItemAmount(itemModel.BalancingId, itemModel.TotalAmount);
                }
            }
        }

        private void OnGetAvailableSlotsForStorageConfirm(GetAvailableSlotsForStorageConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // The balancing id and the free tiles from the reply are passed straight on, so
                // the manager places exactly the item that was clicked.
                DefenseStateManager.Instance.StartPlacing(vo.BalancingId, vo.AvailableTiles);
            }
            else
            {
                // The warning text is the status name, a colon and a space, then the error text,
                // so a failed request reads as "<status>: <error>".
                ShowTextAlertVO showTextAlertVo = new ShowTextAlertVO(TextAlertTypeEnum.Warn, string.Format("{0}: {1}", vo.Status, vo.Error));
                ShowTextAlertSignal.Dispatch(showTextAlertVo);
            }
        }

        private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Auto layout reports only the storage items it changed, so each is updated on its
                // own instead of the whole button set being replaced.
                for (int i = 0; i < vo.StorageChanges.Count; i++)
                {
                    IDefenseStorageItemModel storageItem = vo.StorageChanges[i];
                    View.UpdateButton(storageItem);
                }
            }
        }

        private void OnPlaceItemConfirm(PlaceItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Place and remove confirmations refresh the buttons but leave the last seen
                // amounts untouched, unlike the upgrade handlers.
                View.UpdateButtons(vo.StorageItems);
            }
        }

        private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Like auto layout, store-all reports only changed items, and each one updates its
                // own button.
                for (int i = 0; i < vo.StorageChanges.Count; i++)
                {
                    IDefenseStorageItemModel storageItem = vo.StorageChanges[i];
                    View.UpdateButton(storageItem);
                }
            }
        }

        private void OnRemoveItemConfirm(RemoveItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.UpdateButtons(vo.StorageItems);
            }
        }

        private void OnStartUpgradeItemConfirm(StartUpgradeItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Buttons are refreshed before the amounts are recorded, the same order as in
                // OnFinishItemUpgradeConfirm.
                View.UpdateButtons(vo.StorageItems);

                for (int i = 0; i < vo.StorageItems.Count; i++)
                {
                    IDefenseStorageItemModel itemModel = vo.StorageItems[i];
                    DefenseDAO.SetLastSeenStorageItemAmount(itemModel.BalancingId, itemModel.TotalAmount);
                }
            }
        }

        private void OnStateChanged(DefenseState defenseState)
        {
            // Moving and any other state leave the current highlights as they are.
            switch (defenseState)
            {
                case DefenseState.Default:
                case DefenseState.ContextMenu:
                    View.UnhighlightButtons();
                    break;
                case DefenseState.Placing:
                    // The id is read from the manager when the event fires, so the highlight
                    // follows whatever item the manager currently holds as selected.
                    View.HighlightButton(DefenseStateManager.Instance.SelectedStorageItemId);
                    break;
            }
        }
    }
}
