/*
 * Reacts to a payment confirmation by announcing added hard currency. It uses the package recorded
 * in the shop service when one is set, and then clears that record.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class PaymentResponseCommand : AsyncServerCommand<ResponsePaymentNetwork>
	{
		[Inject]
		public IHardCurrencyShopService HardCurrencyShopService { get; set; }

		[Inject]
		public HardCurrencyAddedSignal HardCurrencyAddedSignal { get; set; }
		
		protected override void HandleSuccessfulResponse(ResponsePaymentNetwork message)
		{
			if (HardCurrencyShopService.BoughtPackage == null)
			{
				// With no recorded package, the amount bought is not known here, so the signal is
				// sent with 1.
				HardCurrencyAddedSignal.Dispatch(1);
			}
			else
			{
				var hardCurrencyPackageVO = HardCurrencyShopService.BoughtPackage as HardCurrencyPackageVO;
				// A recorded package that is not a HardCurrencyPackageVO dispatches nothing, but
				// it is still cleared below.
				if (hardCurrencyPackageVO != null)
				{
					GGLog.Log("Payment package bought: " + hardCurrencyPackageVO, LogMessageType.Payment);
				    HardCurrencyAddedSignal.Dispatch(hardCurrencyPackageVO.HardCurrency);
				}
			}

			// Cleared in every case, so a later payment response cannot reuse this purchase.
			HardCurrencyShopService.BoughtPackage = null;
		}
	}
}
