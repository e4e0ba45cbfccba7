using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.payment.signals
{
    /// <summary>
    /// Carries the product identifier of the package the player wants to buy in the payment shop.
    /// </summary>
    public class BuyPaymentPackageSignal : Signal<string>
    {
    }
}
