using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.payment.signals
{
    /// <summary>
    /// Asks for the payment shop's package list; the answer comes on
    /// GetPaymentPackageListConfirmSignal.
    /// </summary>
    public class GetPaymentPackageListSignal : Signal
    {
    }
}
