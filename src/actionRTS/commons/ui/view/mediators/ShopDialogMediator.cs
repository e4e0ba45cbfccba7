/*
 * Connects the shop dialog view to the purchase, tracking, alert and dialog signals. Each
 * properties update shows either the item shop or the hard-currency shop. Buying a package
 * dispatches a purchase signal, and the matching confirm signal shows an info or warning alert.
 * Switching tabs clears the view and dispatches a new open-shop request for the chosen shop type.
 * The confirm listener is added on register and removed on remove, so alerts appear only while the
 * mediator is registered.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.Tracking.signals;
using UnityEngine.Events;


namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ShopDialogMediator : DialogMediator<ShopDialogView, ShopDialogPropertiesVO>
    {
        private static Dictionary<string, int> shopTabPages;

        [Inject]
        public BuyHardCurrencyPackageSignal BuyHardCurrencyPackageSignal { get; set; }
		
		[Inject]
		public BuyHardCurrencyPackageConfirmSignal BuyHardCurrencyPackageConfirmSignal { get; set; }

        [Inject]
        public TrackShopLoadedSignal TrackShopLoadedSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }
		
        
        protected override void OnDialogRegister()
        {
            BuyHardCurrencyPackageConfirmSignal.AddListener(OnHardCurrencyBoughtConfirm);

            // Hands the view its close and tab-change callbacks; tab switches come back through
            // OnTabChanged.
            View.Init(OnTapBackOrCloseButton, OnTabChanged);
        }

        protected override void OnDialogRemove()
        {
            BuyHardCurrencyPackageConfirmSignal.RemoveListener(OnHardCurrencyBoughtConfirm);
        }

        protected override void OnPropertiesUpdate(ShopDialogPropertiesVO shopDialogVo)
        {
            // Any other ShopType value shows nothing. Only the hard-currency shop dispatches the
            // shop-loaded tracking signal.
            switch (shopDialogVo.ShopType)
            {
                case ShopTypeEnum.ItemShop:
                    View.ShowItemShop(shopDialogVo, OnViewItemDetails);
                    break;
                case ShopTypeEnum.HardCurrencyShop:
                    View.ShowHardCurrencyShop(shopDialogVo, OnBuyHardCurrencyPackage);
                    TrackShopLoadedSignal.Dispatch();
                    break;
            }
        }

        #region callbacks
        
        
        private void OnBuyHardCurrencyPackage(string hardCurrencyPackageId)
        {
            BuyHardCurrencyPackageSignal.Dispatch(hardCurrencyPackageId);
        }

        /// <summary>
        /// A true result shows an Info alert and a false one shows a Warn alert; both carry a
        /// localization text id, not literal text.
        /// </summary>
        private void OnHardCurrencyBoughtConfirm(bool purchaseSuccessful)
        {
            ShowTextAlertVO textAlertVo = null;

            if (purchaseSuccessful)
            {
                textAlertVo = new ShowTextAlertVO
                {
                    Type = TextAlertTypeEnum.Info,
                    Text = new TextLocalizeVO { TextId = "paymentShop_info_purchaseCredited"}
                };
            }
            else
            {
                textAlertVo = new ShowTextAlertVO
                {
                    Type = TextAlertTypeEnum.Warn,
                    Text = new TextLocalizeVO { TextId = "paymentShop_info_purchaseFailed" }
                };
            }

            ShowTextAlertSignal.Dispatch(textAlertVo);
        }

        private void OnViewItemDetails(ItemShopVO itemVo)
        {
            // Builds the info dialog properties from the tapped shop item and forces the dialog to
            // the foreground above the shop.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ConsumableInfoDialog", "Default"), ConsumableUtils.CreateInfoDialogPropertiesFromShopItem(itemVo)), DialogPriority.ForceForeground);
        }

        private void OnTapBackOrCloseButton()
        {
            Close();
        }

        private void OnTabChanged(TemporaryTabComponent tab)
        {
            // The views are cleared before the dispatch, so old content is not left on screen. A
            // tab id that matches neither case leaves the view empty.
            View.ClearViews();

            switch (tab.TabId)
            {
                case "ShopGoldTab":
                    // Both tabs pass the same ItemShop click source and differ only in the shop
                    // type.
                    OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.ItemShop, ShopTypeEnum.HardCurrencyShop);
                    break;

                case "ShopItemTab":
                    OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.ItemShop, ShopTypeEnum.ItemShop);
                    break;
            }
        }
        #endregion

    }
}
