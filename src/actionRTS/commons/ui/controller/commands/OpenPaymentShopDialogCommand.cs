/*
 * Opens the payment shop dialog after fetching the package list. The service's IsOpeningShopDialog
 * flag blocks overlapping opens: it is set before the request and cleared in the callback, and
 * Retain keeps the command alive until then. Without a valid account, or when the list comes back
 * empty, a warning dialog is shown instead. The click is tracked with ClickSourceId unless an open
 * is already in progress.
 */
using com.elroria.actionRTS.commons.ui.utils;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.payment.controller.services;
using com.elroria.actionRTS.payment.signals;
using com.elroria.Tracking.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using Core.Payment;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenPaymentShopDialogCommand : Command
    {
        [Inject] public GetPaymentPackageListSignal GetPaymentPackageListSignal { get; set; }
        [Inject] public GetPaymentPackageListConfirmSignal GetPaymentPackageListConfirmSignal { get; set; }
        
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }
        
        [Inject] public IPaymentProcessService PaymentProcessService { get; set; }
        
        [Inject] public TrackPaymentShopClickSignal TrackPaymentShopClickSignal { get; set; }
        
        [Inject] public int ClickSourceId { get; set; }
        
        public override void Execute()
        {
            if (PaymentProcessService.IsOpeningShopDialog)
                return;
            
            TrackPaymentShopClickSignal.Dispatch(ClickSourceId);
            
            if (PaymentProcessService.HasValidAccount)
            {
                // AddOnce drops the listener after the first confirm, so a later confirm does not
                // re-run this callback. It is added before the dispatch so that an immediate reply
                // is still caught.
                GetPaymentPackageListConfirmSignal.AddOnce(OnPackageListReceived);
                PaymentProcessService.IsOpeningShopDialog = true;
                Retain();
                //in case of successful product fetch the callback will open a dialog, navigation to the dialog will be called by it's mediator
                GetPaymentPackageListSignal.Dispatch();
            }
            else
            {
                DialogUtil.OpenWarningDialog(OpenDialogSignal, "paymentShop_info_googleAccount");
            }
        }

        private void OnPackageListReceived(IGamePaymentPackage[] packages)
        {
            // An empty package list counts as the shop being unavailable; only a non-empty list
            // opens the shop, forced to the foreground.
            if (packages.Length == 0)
            {
                DialogUtil.OpenWarningDialog(OpenDialogSignal, "paymentShop_info_shopUnavailable");
            }
            else
            {
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PaymentShopDialog"), new PaymentShopDialogVO{Packages = packages}), DialogPriority.ForceForeground);
            }
            
            // Cleared on both outcomes, and Release pairs with Retain in Execute; until this runs,
            // further executions return at the flag check.
            PaymentProcessService.IsOpeningShopDialog = false;
            Release();
        }
    }
}
