using Core.Payment;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.payment.signals
{
    /// <summary>
    /// Carries the payment shop's packages; an empty array when the store has none to offer.
    /// </summary>
    public class GetPaymentPackageListConfirmSignal : Signal<IGamePaymentPackage[]>
    {
    }
}
