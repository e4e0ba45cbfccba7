/*
 * Plain data holder for shop state: dialog flag, currency symbol, offered packages and the bought
 * package.
 */
using Core.Payment;

namespace com.elroria.actionRTS.contexts.main.models
{
    public class PaymentProcessModel
    {
        public bool IsOpeningShopDialog;
		public string CurrencySymbol;
        public IGamePaymentPackage[] Packages;
		public IGamePaymentPackage BoughtPackage;
    }
}
