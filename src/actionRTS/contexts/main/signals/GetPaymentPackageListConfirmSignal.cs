/*
 * StrangeIoC signal carrying an array of payment packages and a payment error object.
 */
using Core.Payment;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
    public class GetPaymentPackageListConfirmSignal : Signal<IGamePaymentPackage[], PaymentErrorVO>
	{}
}
