/*
 * Turns the remaining times of three event models into absolute end times on the
 * Time.realtimeSinceStartup clock and, every frame, shows each icon while its end lies ahead, with
 * the time left as a localized duration. UpdateEventIcons, also reached through SetProperties, is
 * where the end times change; Update only reads them, so icons hide by themselves when time runs
 * out without another call. A null model counts as no running event.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.privateoffers.model;
using com.elroria.actionRTS.ui.view.views;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// HUD icons of the running events (prime time, prime days, private offer chest); an icon shows
    /// only while its event runs, with the time left.
    /// </summary>
    public class EventIconPanelView : PanelScreenView
    {
        public Button PrimeTimeButton;
        public Text PrimeTimeRemaining;
        public Button PrimeDaysButton;
        public Text PrimeDaysRemaining;
        public GameObject PrivateOfferChestIcon;
        public Text PrivateOfferChestRemaining;

        /// <summary>
        /// End times in realtimeSinceStartup seconds; 0 means no event and always reads as over,
        /// because the clock is never negative and ShowIcon needs more than 0 seconds left.
        /// </summary>
        private float primeTimeEnd;
        private float primeDaysEnd;
        private float privateOfferChestEnd;

        public void SetCallbacks(Action onPrimeTime, Action onPrimeDay)
        {
            PrimeTimeButton.onClick.AddListener(() => onPrimeTime());
            PrimeDaysButton.onClick.AddListener(() => onPrimeDay());
        }

        public void SetProperties(EventIconPanelPropertiesVO properties)
        {
            UpdateEventIcons(properties.PrimeTimeModel, properties.PrimeDaysModel, properties.PrivateOfferChestModel);
        }

        public void UpdateEventIcons(IPrimeTimeModel primeTime, IPrimeDaysModel primeDays, IPrivateOfferChestModel privateOfferChest)
        {
            float now = Time.realtimeSinceStartup;
            // Example: at now = 100 with 30 seconds left, the end becomes 130; at now = 110 the
            // icon shows 20 seconds.
            primeTimeEnd = primeTime != null ? now + primeTime.RemainingTime : 0f;
            primeDaysEnd = primeDays != null ? now + primeDays.RemainingTime : 0f;
            privateOfferChestEnd = privateOfferChest != null ? now + privateOfferChest.RemainingTime : 0f;
            RefreshIcons();
        }

        public override void Update()
        {
            base.Update();
            RefreshIcons();
        }

        private void RefreshIcons()
        {
            float now = Time.realtimeSinceStartup;
            ShowIcon(PrimeTimeButton.gameObject, PrimeTimeRemaining, primeTimeEnd - now);
            ShowIcon(PrimeDaysButton.gameObject, PrimeDaysRemaining, primeDaysEnd - now);
            // The chest icon may be left unassigned; the two buttons are used without a check.
            if (PrivateOfferChestIcon != null)
            {
                ShowIcon(PrivateOfferChestIcon, PrivateOfferChestRemaining, privateOfferChestEnd - now);
            }
        }

        private static void ShowIcon(GameObject icon, Text remaining, float secondsLeft)
        {
            bool running = secondsLeft > 0f;
            // Toggling only on a change avoids calling SetActive every frame.
            if (icon.activeSelf != running)
            {
                icon.SetActive(running);
            }
            // A missing text field just leaves the icon without a countdown; a hidden icon's text
            // is not updated.
            if (running && remaining != null)
            {
                remaining.text = Localize.Duration(secondsLeft);
            }
        }
    }
}
