/*
 * Fills one hard currency shop entry from a package: bonus percent, current and original currency
 * amounts, icon and a localized or store-formatted price.
 */
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class HardCurrencyPackageItemView : MonoBehaviour
	{
        private const string CurrencyPrefix = "currency_";

        public GameObject BonusContainer;
		public NumberLocalizer BonusText;
		public Button BuyButton;
		public NumberLocalizer HardCurrencyText;
		public Image IconImage;
		public TextLocalizer PriceText;
        public GameObject PrimeTimeObject;
        public NumberLocalizer PrimeTimeOldValue;

		public void Init(HardCurrencyPackageVO package, IconsConfiguration iconsConfiguration)
		{
			// A zero bonus destroys the container rather than hiding it.
			if (package.BonusInPercent == 0)
			{
				Destroy (BonusContainer);
			}
			else
			{
				BonusText.Value = package.BonusInPercent;
			}

		    SetupPrice(package);

		    HardCurrencyText.Value = package.HardCurrency;
			PrimeTimeOldValue.Value = package.HardCurrencyOriginal;

		    if (IconImage != null)
		    {
		        IconImage.sprite = iconsConfiguration.GetSpriteForPackage(package.ProductIdentifier);
		    }
		}

	    /// <summary>
	    /// If a localization key built from the prefix plus the shop currency code exists, it is
	    /// used as a template with {0} replaced by the price without currency. Otherwise the
	    /// store's preformatted price string is shown as is.
	    /// </summary>
	    private void SetupPrice(HardCurrencyPackageVO package)
	    {
	        var priceString = CurrencyPrefix + package.ShopData.Currency;
	        if (LocalizeUtil.HasLocalization(priceString))
	        {
	            PriceText.AddReplacement("{0}", package.CurrentPriceStringWithoutCurrency);
                PriceText.Text = CurrencyPrefix + package.ShopData.Currency;
	        }
	        else
	        {
                PriceText.Text = package.ShopData.PriceAsString;    
	        }
	        
	    }
    }
}
