using com.elroria.actionRTS.payment.vos;
using Core.Payment;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// A hard currency package of the shop: the payment library's package plus the extra
    /// resources ("custom" entries of the package list) it grants.
    /// </summary>
    public class HardCurrencyPackageVO : GamePaymentPackage
    {
        public HardCurrencyPackageVO()
        {
            CustomResources = new ResourceVO[0];
        }

        public ResourceVO[] CustomResources { get; set; }

        /// <summary>
        /// The store's price string with the currency symbol or code cut off, e.g. "4,99" for
        /// "4,99 €" or "4.99" for "US$4.99": everything from the first to the last digit. Empty
        /// while the store has not answered.
        /// </summary>
        public string CurrentPriceStringWithoutCurrency
        {
            get
            {
                string price = ShopData == null ? null : ShopData.PriceAsString;
                if (string.IsNullOrEmpty(price))
                    return string.Empty;

                int first = -1;
                int last = -1;
                for (int i = 0; i < price.Length; i++)
                {
                    if (char.IsDigit(price[i]))
                    {
                        if (first < 0)
                            first = i;
                        last = i;
                    }
                }
                return first < 0 ? price.Trim() : price.Substring(first, last - first + 1);
            }
        }
    }
}
