/*
 * Screen properties for a payment shop dialog: the payment packages to offer and the prime time
 * model.
 */
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.ui.vos;
using Core.Payment;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class PaymentShopDialogVO : IScreenPropertiesVO
    {
        public IGamePaymentPackage[] Packages { get; set; }

        public IPrimeTimeModel PrimeTimeModel { get; set; }
    }
}
