/*
 * Mediates the consumable info dialog: it gives the view its close, buy and delete handlers, plus
 * a use handler only for the UnitXp category, and turns a buy tap into a BuyConsumableSignal
 * request. It then reacts to the matching BuyConsumableConfirmSignal when the purchase result
 * arrives. Confirm listeners are attached in OnDialogRegister and detached in OnDialogRemove, so
 * results reach it only while the dialog is registered. Every purchase outcome closes the dialog,
 * and a delete tap hands the item over to a separate delete dialog before closing.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ConsumableInfoDialogMediator : DialogMediator<ConsumableInfoDialogView, ConsumableInfoDialogPropertiesVO>
    {
        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public BuyConsumableSignal BuyConsumableSignal { get; set; }

        [Inject]
        public BuyConsumableConfirmSignal BuyConsumableConfirmSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public DeleteConsumableConfirmSignal DeleteConsumableConfirmSignal { get; set; }

        protected override void OnDialogRegister()
        {
            BuyConsumableConfirmSignal.AddListener(OnConsumableBoughtConfirm);
            DeleteConsumableConfirmSignal.AddListener(OnConsumableDeleted);
        }

        private void OnConsumableDeleted(DeleteConsumableConfirmVO confirmVo, CommandStatusEnum status)
        {
        }

        protected override void OnDialogRemove()
        {
            BuyConsumableConfirmSignal.RemoveListener(OnConsumableBoughtConfirm);
            DeleteConsumableConfirmSignal.RemoveListener(OnConsumableDeleted);
        }


        protected override void OnPropertiesUpdate(ConsumableInfoDialogPropertiesVO properties)
        {
            // Only UnitXp items get a use handler; every other category passes null in that slot,
            // so the view receives no use callback for them.
            if (properties.ItemVo.ItemCategory == PackageType.UnitXp)
            {
                View.SetProperties(properties, OnCloseButton, OnBuyItemTapped, OnUseItemTapped, OnDeleteItemTapped);
            }
            else
            {
                View.SetProperties(properties, OnCloseButton, OnBuyItemTapped, null, OnDeleteItemTapped);
            }
        }

        #region Buy
        private void OnCloseButton()
        {
            Close();
        }

        /// <summary>
        /// Handles the result of the purchase sent by OnBuyItemTapped, and every branch closes this
        /// dialog. missingHardCurrency is read only in the NotEnoughHardCurrency case.
        /// </summary>
        private void OnConsumableBoughtConfirm(CommandStatusEnum status, long missingHardCurrency)
        {
            switch (status)
            {
                case CommandStatusEnum.Success:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO { Type = TextAlertTypeEnum.Info, Text = new TextLocalizeVO { TextId = "alert_shop_successfulPurchase" } });
                    Close();
                    break;
                case CommandStatusEnum.NotEnoughHardCurrency:
                    // Closes this dialog first, then opens MissingHCDialog at ForceForeground
                    // priority; that dialog's buy action opens the hard currency shop with the
                    // consumable purchase click source.
                    Close();
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new MissingHCDialogPropertiesVO
                    {
                        MissingHardCurrency = missingHardCurrency,
                        OnBuyHardCurrency = () =>
                        {
                            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.ConsumableItemPurchase, ShopTypeEnum.HardCurrencyShop);
                        }
                    }), DialogPriority.ForceForeground);
                    break;
                default:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO { Type = TextAlertTypeEnum.Warn, Text = new TextLocalizeVO { TextId = "alert_shop_failedPurchase" } });
                    Close();
                    break;
            }
        }

        /// <summary>
        /// The view reports a unit price, so the total is price times amount: 50 per item with
        /// amount 3 gives a BuyHardCurrencyCost of 150. The product is a long because
        /// hardCurrencyCost is a long.
        /// </summary>
        private void OnBuyItemTapped(int itemId, long hardCurrencyCost, int amount)
        {
            BuyConsumableSignal.Dispatch(new BuyConsumableVO
            {
                BuyConsumablePackageId = itemId,
                BuyPackageCount = amount,
                BuyHardCurrencyCost = hardCurrencyCost*amount
            });
        }

        #endregion

        #region Delete

        private void OnDeleteItemTapped()
        {
            // The item is read from PreviousScreenProperties and handed to the delete dialog
            // before Close runs; this dialog then closes, leaving only the delete dialog open.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConsumableDeleteDialog", "Default"), new ConsumableDeleteDialogPropertiesVO
            {
                ItemVo = PreviousScreenProperties.ItemVo,
            }), DialogPriority.ForceForeground);
            Close();
        }

        #endregion

        private void OnUseItemTapped(int itemId)
        {
        }
    }
}
