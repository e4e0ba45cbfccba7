/*
 * Connects the payment shop view to the game. Registration hands the view its back and help
 * callbacks. Each properties update builds the package items with a buy callback and then
 * dispatches a shop-loaded tracking signal. Back defers to the view's own close handling.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.config;
using com.elroria.actionRTS.payment.controller.services;
using com.elroria.actionRTS.payment.signals;
using com.elroria.actionRTS.ui.view.mediators;
using Core.Payment;
using com.elroria.Tracking.signals;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
	public class PaymentShopDialogMediator : DialogMediator<PaymentShopDialogView, PaymentShopDialogVO>
	{
		[Inject] public IPaymentProcessService PaymentProcessService { get; set; }
		[Inject] public BuyPaymentPackageSignal BuyPaymentPackageSignal { get; set; }

        [Inject] public TrackShopLoadedSignal TrackShopLoadedSignal { get; set; }

		protected override void OnDialogRegister()
		{
			View.Init(OnButtonBack, OnButtonHelp);
		}

		protected override void OnDialogRemove()
		{
			//nothing to clean up here...
		}

		protected override void OnPropertiesUpdate(PaymentShopDialogVO newScreenProperties)
		{
			View.SetProperties(newScreenProperties.Packages, OnBuyPackage);
            TrackShopLoadedSignal.Dispatch();
		}


		//view callbacks
		private void OnButtonBack()
		{
			View.CloseButtonClicked();
		}

		private void OnButtonHelp()
		{
		}

		private void OnBuyPackage(string packageId)
		{
			// packageId is the product identifier that the view captured for the clicked item.
			BuyPaymentPackageSignal.Dispatch(packageId);
		}
	}
}
