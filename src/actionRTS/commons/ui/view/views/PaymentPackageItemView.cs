/*
 * Holds scene references for one shop package entry; PaymentShopDialogView clones it as a template
 * and fills these fields.
 */
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class PaymentPackageItemView : MonoBehaviour
	{
		public Image IconImage;
		public GameObject BonusContainer;
		public NumberLocalizer BonusText;
		public NumberLocalizer HardCurrencyText;
		public CustomLocalizer PriceText;
		public Button BuyButton;
	}
}
