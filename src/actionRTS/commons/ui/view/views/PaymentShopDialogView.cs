/*
 * Shop dialog view that builds one entry per payment package by cloning a hidden template into the
 * template's own parent. The clones therefore sit beside it in the same layout. Each clone gets
 * bonus, currency and price text from its package and a buy listener bound to that package's
 * product identifier before it is shown.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.payment.vos;
using com.elroria.actionRTS.ui.view.views;
using Core.Payment;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class PaymentShopDialogView : DialogScreenView
    {
        [SerializeField] protected Button BackButton;
        [SerializeField] protected Button HelpButton;

        [SerializeField] protected PaymentPackageItemView PackageItemTemplate;

        protected override void Awake()
        {
            base.Awake();
            // Hiding the template keeps it out of the list; clones are activated explicitly once
            // filled.
            PackageItemTemplate.gameObject.SetActive(false);
        }

        public void Init(Action onBack, Action onHelp)
        {
            BackButton.onClick.AddListener(() => onBack());
            HelpButton.onClick.AddListener(() => onHelp());
        }

        public void SetProperties(IGamePaymentPackage[] packages, Action<string> buyButtonClickedAction)
        {
            var container = PackageItemTemplate.gameObject.transform.parent;

            for (var i = 0; i < packages.Length; i++)
            {
                // Instantiate and position
                var newPackageItem = Instantiate(PackageItemTemplate);

                // Precondition: each package must be a PaymentPackageVO, since the as cast yields
                // null otherwise and FillItemData reads its fields.
                FillItemData(newPackageItem, packages[i] as PaymentPackageVO);

                // Copied to a local so that each listener captures its own id rather than the
                // loop's shared index.
                var packageId = packages[i].ProductIdentifier;
                newPackageItem.BuyButton.onClick.AddListener(() => buyButtonClickedAction(packageId));

                newPackageItem.PriceText.CustomLocalizeFunction =
                    com.elroria.actionRTS.localization.config.CustomLocalizerConstants.DisplayTextIdAsIs;
                // Passing false keeps the clone's local position, rotation and scale under the new
                // parent instead of preserving its world values.
                newPackageItem.transform.SetParent(container, false);
                newPackageItem.transform.localScale = Vector3.one;
                newPackageItem.gameObject.SetActive(true);
            }
        }

        private void FillItemData(PaymentPackageItemView item, PaymentPackageVO data)
        {
            item.BonusText.Value = data.BonusInPercent;
            item.BonusContainer.SetActive(data.BonusInPercent != 0);

            item.HardCurrencyText.Value = data.HardCurrency;
            item.PriceText.LocalizeVO = new TextLocalizeVO
            {
                TextId = data.ShopData.PriceAsString
            };
            item.PriceText.UpdateText();
        }
    }
}
