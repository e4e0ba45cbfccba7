/*
 * Runs the dialog offered when resources are missing. It prices the missing fuel and steel in hard
 * currency, tells the view whether the player can afford that total, and on buy sends a purchase
 * request. The result comes back through BuyMissingResourcesConfirmSignal, which is listened to
 * only while the dialog is registered. A lack of hard currency opens the missing-hard-currency
 * dialog, any other status is handed to the caller's callback, and the dialog then closes. The
 * total computed in OnPropertiesUpdate is reused by the buy request.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class MissingResourcesDialogMediator : DialogMediator<MissingResourcesDialogView, MissingResourcesDialogPropertiesVO>
    {
        #region injections

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public BuyMissingResourcesForHardCurrencySignal BuyMissingResourcesSignal { get; set; }

        [Inject]
        public BuyMissingResourcesForHardCurrencyConfirmSignal BuyMissingResourcesConfirmSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        #endregion

        /// <summary>
        /// Recomputed from zero on every property update, so a second update replaces the previous
        /// total; for example, fuel costing 10 priced twice gives 10.
        /// </summary>
        long _totalHardCurrencyCost;
        #region DialogMediator

        protected override void OnDialogRegister()
        {
            BuyMissingResourcesConfirmSignal.AddListener(OnBuyMissingResourcesConfirm);
            View.SetCallbacks(OnTapBack, OnTapHelp, OnTapCancel, OnTapBuyForHardCurrency);
        }

        protected override void OnDialogRemove()
        {
            BuyMissingResourcesConfirmSignal.RemoveListener(OnBuyMissingResourcesConfirm);
        }

        protected override void OnPropertiesUpdate(MissingResourcesDialogPropertiesVO newScreenProperties)
        {
            _totalHardCurrencyCost = 0;
            if (newScreenProperties.IsFuelMissing)
            {
                // Each missing resource adds its own formula price; for example, fuel priced at 40
                // and steel priced at 25 give a total of 65.
                _totalHardCurrencyCost += FormulaService.CalculateHardCurrencyToReplaceFuel(newScreenProperties.MissingFuelAmount);
            }

            if (newScreenProperties.IsSteelMissing)
            {
                _totalHardCurrencyCost += FormulaService.CalculateHardCurrencyToReplaceSteel(newScreenProperties.MissingSteelAmount);
            }

            if (newScreenProperties.IsTitaniumMissing)
            {
            }

            // The last argument says whether the player can pay: with a total of 65 it is true for
            // 65 or more hard currency and false for 64.
            View.InitDialog(newScreenProperties, _totalHardCurrencyCost, _totalHardCurrencyCost <= ResourcesService.GetPlayerHardCurrencyAmount());
        }
        #endregion

        private void OnTapBack()
        {
            Close();
        }

        private void OnTapHelp()
        {

        }

        private void OnTapCancel()
        {
            Close();
        }

        private void OnTapBuyForHardCurrency()
        {
            // The missing amounts are read from PreviousScreenProperties and narrowed to int, and
            // the request carries the same total that was passed to the view.
            BuyMissingResourcesSignal.Dispatch(new BuyMissingResourcesForHardCurrencyVO()
            {
                BuyFuelAmount = (int)PreviousScreenProperties.MissingFuelAmount,
                BuySteelAmount = (int)PreviousScreenProperties.MissingSteelAmount,
                TotalHardCurrencyAmount = _totalHardCurrencyCost
            });
        }

        private void OnBuyMissingResourcesConfirm(CommandStatusEnum status, long missingHardCurrency)
        {
            // Only NotEnoughHardCurrency is handled here. A missing-hard-currency dialog is opened
            // in the foreground with the shortfall reported in the confirmation, and its buy
            // action opens the hard currency shop with MissingResources as the click source.
            if (status == CommandStatusEnum.NotEnoughHardCurrency)
            {
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog", "Default"), new MissingHCDialogPropertiesVO()
                {
                    MissingHardCurrency = missingHardCurrency,
                    OnBuyHardCurrency = () =>
                    {
                        OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.MissingResources, ShopTypeEnum.HardCurrencyShop);
                    }
                }), DialogPriority.ForceForeground);
            }
            else
            {
                // Success and every other failure go to the caller's callback with the status,
                // when one is set.
                if (PreviousScreenProperties.OnTapBuyForHardCurrency != null)
                {
                    PreviousScreenProperties.OnTapBuyForHardCurrency(status);
                }
            }

            // Reached in both branches, so this dialog closes even while the missing-hard-currency
            // dialog is being opened.
            Close();
        }
    }
}
