/*
 * Buys a hard currency package by product id through the store payment service and reports the
 * outcome on BuyHardCurrencyPackageConfirmSignal. Execute tracks the checkout, then an unknown id
 * fails at once, while a known package starts an asynchronous purchase. For that purchase the
 * command retains itself, subscribes to the payment service's success and failure events and
 * records the package on the shop service. Whichever event fires confirms true or false,
 * unsubscribes both handlers and releases the command. Failures clear the recorded package and
 * show a warning dialog unless the user cancelled.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using com.elroria.actionRTS.commons.ui.utils;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.signals;
    using com.elroria.actionRTS.ui.enums;
    using com.elroria.actionRTS.ui.signals;
    using com.elroria.externalLogging.vos;
    using com.elroria.ggLog;
    using Core.Payment;
    using strange.extensions.command.impl;
    using Tracking.signals;

    /// <summary>
    /// Command to buy a HardCurrencyPackage.
    /// </summary>
    public class BuyHardCurrencyPackageCommand : Command
    {
        // Constant error Code for Cancel Purchase
        // Used by Google Play Store: BILLING_RESPONSE_RESULT_USER_CANCELED
        // http://developer.android.com/google/play/billing/billing_reference.html
        private const int ERROR_USER_CANCELLED_ANDROID = -1005;

        // Used by Apple AppStore: SKErrorPaymentCancelled
        // http://developer.apple.com/library/ios/#releasenotes/StoreKit/RN_StoreKitWhatsNew/_index.html
        private const int ERROR_USER_CANCELLED_IOS = 2;

        [Inject]
        public IPaymentService PaymentService { get; set; }

        [Inject]
        public IHardCurrencyShopService HardCurrencyShopService { get; set; }

        [Inject]
        public BuyHardCurrencyPackageConfirmSignal BuyHardCurrencyPackageConfirmSignal { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public TrackCheckoutSignal TrackCheckoutSignal { get; set; }

        /// <summary>
        /// Injected with the dispatch; an id the shop service does not know yields null and the
        /// invalid-package path.
        /// </summary>
        [Inject]
        public string BoughtPackageProductId { get; set; }

        public override void Execute()
        {
            IGamePaymentPackage boughtPackage = this.HardCurrencyShopService.GetPackageById(this.BoughtPackageProductId);

            // track!
            this.TrackCheckoutSignal.Dispatch();

            if (boughtPackage == null)
            {
                this.OnInvalidPackageBought();
            }
            else
            {
                this.StartBuyProcess(boughtPackage);
            }
        }

        private void StartBuyProcess(IGamePaymentPackage boughtPackage)
        {
            // Keeps the command alive after Execute returns until FinishBuyProcess calls Release,
            // so the store callbacks still reach this instance.
            this.Retain();

            this.PaymentService.OnPurchaseSuccess += this.OnPurchaseSuccess;
            this.PaymentService.OnPurchaseFailed += this.OnPurchaseFailed;
            // Set before BuyPackage so it is already in place if the store answers synchronously;
            // only the failure path clears it again.
            this.HardCurrencyShopService.BoughtPackage = boughtPackage;

            this.PaymentService.BuyPackage(boughtPackage);
        }

        private void FinishBuyProcess()
        {
            // Both handlers are removed whichever one fired, so a later purchase does not call
            // back into this finished command; this must happen before Release.
            this.PaymentService.OnPurchaseSuccess -= this.OnPurchaseSuccess;
            this.PaymentService.OnPurchaseFailed -= this.OnPurchaseFailed;

            this.Release();
        }

        private void OnPurchaseSuccess(string packageID)
        {
            ExtLogVO logVO = new ExtLogVO("7000", "7003", "Purchase succeeded: " + packageID);
            GGLog.LogToSplunk(logVO);

            // send request to server
            this.BuyHardCurrencyPackageConfirmSignal.Dispatch(true);
            this.FinishBuyProcess();
        }

        private void OnPurchaseFailed(PaymentErrorVO errorVO)
        {
            // track blocking error step
            ExtLogVO logVO = new ExtLogVO("6000", "6002", errorVO.Description);
            logVO.LogData.AddField("errorCode", errorVO.ErrorCode);
            logVO.LogData.AddField("store", this.PaymentService.ActiveStoreId);
            logVO.LogData.AddField("iabKey", CorePaymentSettings.Instance.IABKey);
            GGLog.LogToSplunk(logVO);

            // User cancellations on either store stay silent: error code -1005 or 2 shows no
            // dialog, but is still logged and still confirms false.
            if (errorVO.ErrorCode != ERROR_USER_CANCELLED_ANDROID && errorVO.ErrorCode != ERROR_USER_CANCELLED_IOS)
            {
                this.OpenDialogSignal.Dispatch(
                DialogUtil.GetWarningDialogOpenVo("paymentShop_info_purchaseFailed", "generic_button_okay"),
                DialogPriority.ForceForeground);
            }
                
            this.HardCurrencyShopService.BoughtPackage = null;
            this.BuyHardCurrencyPackageConfirmSignal.Dispatch(false);
            this.FinishBuyProcess();
        }

        private void OnInvalidPackageBought()
        {
            // No Retain was taken on this path, so it confirms false directly without
            // FinishBuyProcess.
            ExtLogVO logVO = new ExtLogVO("6000", "6002", "Invalid package: " + this.BoughtPackageProductId);
            logVO.LogData.AddField("store", this.PaymentService.ActiveStoreId);
            logVO.LogData.AddField("iabKey", CorePaymentSettings.Instance.IABKey);
            GGLog.LogToSplunk(logVO);

            this.OpenDialogSignal.Dispatch(
                DialogUtil.GetWarningDialogOpenVo("paymentShop_info_purchaseFailed", "generic_button_okay"),
                DialogPriority.ForceForeground);

            this.BuyHardCurrencyPackageConfirmSignal.Dispatch(false);
        }
    }
}
