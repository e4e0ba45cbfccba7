/*
 * Dialog mediator for the inventory that hands the view its close, shop and item callbacks and
 * shows the item list from the properties. Tapping an item opens the consumable info dialog in
 * use-or-delete mode, in front of other dialogs. The shop button opens the item shop. When the
 * dialog is restored, the open-inventory signal is dispatched again.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class InventoryDialogMediator : DialogMediator<InventoryDialogView, InventoryDialogPropertiesVO>
    {
        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public OpenInventoryDialogSignal OpenInventoryDialogSignal { get; set; }

        protected override void OnDialogRegister()
        {
            // Close is passed straight to the view as the close callback.
            View.Init(Close, OnShopButtonTapped, OnInventoryItemTapped);
        }

        protected override void OnDialogRestored()
        {
            OpenInventoryDialogSignal.Dispatch();
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(InventoryDialogPropertiesVO newScreenProperties)
        {
            // Only the item list from the properties is passed to the view.
            View.SetProperties(newScreenProperties.ItemList);
        }

        private void OnShopButtonTapped()
        {
            // The click source recorded for the shop is the empty-inventory constant.
            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.EmptyInventory, ShopTypeEnum.ItemShop);
        }

        private void OnInventoryItemTapped(ConsumableItemVO tappedItem)
        {
            // ForceForeground puts the info dialog in front of this one.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConsumableInfoDialog"),
                new ConsumableInfoDialogPropertiesVO()
                {
                    DialogState = ConsumableInfoDialogStateEnum.UseOrDeleteItem,
                    ItemVo = tappedItem
                }), DialogPriority.ForceForeground);
        }
    }
}
