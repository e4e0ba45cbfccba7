/*
 * Builds the hard currency shop list. SetProperties clears earlier items and shows or hides the
 * prime time header, then clones the item template into the scroll content for each package,
 * wiring each buy button to the given action with that package's product id. While prime time has
 * time remaining, each item shows its prime time part instead of its bonus. When the
 * remaining-duration view raises its expiry event, every item switches back and the header is
 * hidden. That handler is subscribed in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class HardCurrencyShopPanelView : PanelScreenView
    {
        [SerializeField]
        protected ScrollRect ScrollView;

        [SerializeField]
        protected HardCurrencyPackageItemView PackageItemTemplate;

        [SerializeField]
        protected NumberLocalizer PrimeTimePercentage;

        [SerializeField]
        protected RemainingDurationView PrimeTimeTimeRemaining;

        [SerializeField]
        protected GameObject PrimeTimeHeader;

        private List<HardCurrencyPackageItemView> Items = new List<HardCurrencyPackageItemView>();

        public void SetProperties(ShopDialogPropertiesVO propertiesVo, UnityAction<string> buyButtonClickedAction, IconsConfiguration iconsConfiguration)
        {
            ClearItems();
            var primeTimeActive = propertiesVo.PrimeTimeModel.RemainingTime > 0;

            UpdatePrimeTimeView(propertiesVo.PrimeTimeModel);

            for (int i = 0; i < propertiesVo.HardCurrencyPackages.Length; i++)
            {
                // Entries that are not HardCurrencyPackageVO are skipped without error.
                var package = propertiesVo.HardCurrencyPackages[i] as HardCurrencyPackageVO;

                if (package == null)
                {
                    continue;
                }

                var itemView = Instantiate(PackageItemTemplate);
                itemView.Init(package, iconsConfiguration);

                // Captured per iteration, so each button reports its own package's product id.
                var productId = package.ProductIdentifier;
                itemView.BuyButton.onClick.AddListener(() => { buyButtonClickedAction(productId); });
                itemView.transform.SetParent(ScrollView.content, false);
                // Scale is reset after parenting so the item stays at unit scale inside the
                // content.
                itemView.transform.localScale = Vector3.one;
                itemView.gameObject.SetActive(true);

                if (primeTimeActive)
                {
                itemView.BonusContainer.SetActive(false);
                itemView.PrimeTimeObject.SetActive(true);
                }
                else
                {
                itemView.BonusContainer.SetActive(true);
                itemView.PrimeTimeObject.SetActive(false);
                }

                Items.Add(itemView);
            }
        }

        public void ClearItems()
        {
            // Walks backwards so that removing from the list does not shift items not yet visited.
            // Each item is unparented before Destroy, which is deferred, so it leaves the content
            // immediately.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                var item = Items[i];
                item.transform.SetParent(null);
                Items.Remove(item);
                Destroy(item.gameObject);
            }
        }

        protected override void Awake()
        {
            base.Awake();

            PrimeTimeTimeRemaining.TimerExpired += OnPrimeTimeTimerExpired;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            PrimeTimeTimeRemaining.TimerExpired -= OnPrimeTimeTimerExpired;
        }

        /// <summary>
        /// Changes only visibility; the percentage and timer values stay as last set.
        /// </summary>
        private void DisablePrimeTime()
        {
            PrimeTimeHeader.gameObject.SetActive(false);

            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].BonusContainer != null)
                {
                    Items[i].BonusContainer.SetActive(true);
                }

                if (Items[i].PrimeTimeObject != null)
                {
                    Items[i].PrimeTimeObject.SetActive(false);
                }
            }
        }

        private void OnPrimeTimeTimerExpired()
        {
            DisablePrimeTime();
        }

        private void UpdatePrimeTimeView(IPrimeTimeModel primeTimeInfo)
        {
            // Prime time counts as active only while RemainingTime is positive, and only then are
            // the percentage and timer updated.
            var isPrimeTime = primeTimeInfo.RemainingTime > 0;

            PrimeTimeHeader.gameObject.SetActive(isPrimeTime);

            if (isPrimeTime)
            {
                PrimeTimePercentage.Value = primeTimeInfo.BonusPremium;
                PrimeTimeTimeRemaining.SetRemainingDuration(primeTimeInfo.RemainingTime);
            }
        }
    }
}
