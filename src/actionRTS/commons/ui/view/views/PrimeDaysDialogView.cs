/*
 * Fills the prime day offer from the prime days model in the properties and counts its remaining
 * time down every frame against an end time on Time.realtimeSinceStartup. Rewards come from a pool
 * emptied on each fill; a special reward, if the model has one, is shown in the banner and left
 * out of the pooled list. A static Instance points at the live dialog from Awake until it is
 * destroyed, so other code can reach it, e.g. to call ShowPrimeDayId. With a null model the dialog
 * keeps its earlier texts and stops counting down.
 */
using System;
using System.Collections;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using Assets.Source.com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Offer of the running prime day: hard currency to buy with its bonus, price, rewards and the
    /// time left.
    /// </summary>
    public class PrimeDaysDialogView : DialogScreenView
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy only if it still points at this dialog, so
        /// destroying an older dialog does not undo a newer one's Awake.
        /// </summary>
        public static PrimeDaysDialogView Instance { get; private set; }

        public Button CloseButton;
        public Button ShopButton;
        public Text HardCurrencyAmount;
        public Text BonusPercentage;
        public Text Price;
        public Text TimeRemaining;
        public Text PrimeDayIdText;
        public TextLocalizer SpecialRewardBannerText;
        public GameObjectPool RewardItemPool = new GameObjectPool();

        private IPrimeDaysModel model;
        /// <summary>
        /// Absolute end in realtimeSinceStartup seconds, fixed from the model's remaining time when
        /// properties are set.
        /// </summary>
        private float endTime;

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
            // The id text starts hidden until ShowPrimeDayId turns it on.
            if (PrimeDayIdText != null)
            {
                PrimeDayIdText.gameObject.SetActive(false);
            }
        }

        protected override void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        public void SetCallbacks(Action onClose, Action onShop)
        {
            CloseButton.onClick.AddListener(() => onClose());
            ShopButton.onClick.AddListener(() => onShop());
        }

        public void SetProperties(PrimeDaysDialogPropertiesVO properties)
        {
            model = properties.PrimeDaysModel;
            // The pool is emptied before the null check, so a null model also clears old rewards.
            RewardItemPool.ReturnAll();
            if (model == null)
            {
                return;
            }

            HardCurrencyAmount.text = Localize.Number(model.HardCurrencyToBuy);
            // Example: a bonus of 20 shows as "20%".
            BonusPercentage.text = model.ShownPercentBonus + "%";
            Price.text = model.CurrencySymbol + " " + model.RealCurrencyValue;
            endTime = Time.realtimeSinceStartup + model.RemainingTime;

            PrimeDaySpecialRewardVO special = model.SpecialRewardVO;
            SpecialRewardBannerText.gameObject.SetActive(special != null);
            if (special != null)
            {
                SpecialRewardBannerText.Text = special.RewardDescriptionId;
                // Each key of the replacements table is replaced in the localized banner text by
                // its value, both turned into strings.
                foreach (DictionaryEntry replacement in special.RewardDescriptionReplacements)
                {
                    SpecialRewardBannerText.AddReplacement(replacement.Key.ToString(), replacement.Value.ToString());
                }
            }

            if (model.Rewards != null)
            {
                foreach (RewardVO reward in model.Rewards)
                {
                    // Matching by RewardId keeps the special reward out of the list, since the
                    // banner already shows it.
                    if (special != null && reward.RewardId == special.RewardId)
                    {
                        continue;
                    }
                    RewardItemPool.Get<RewardItemView>().Init(reward);
                }
            }
            // Shown at once so the first frame does not show a stale time.
            ShowRemainingTime();
        }

        /// <summary>Debug: shows the id of the prime day set on the dialog.</summary>
        public void ShowPrimeDayId()
        {
            if (PrimeDayIdText != null && model != null)
            {
                PrimeDayIdText.text = model.ActivePrimeDaySetId + " / " + model.ActivePrimeDay;
                PrimeDayIdText.gameObject.SetActive(true);
            }
        }

        public override void Update()
        {
            base.Update();
            if (model != null)
            {
                ShowRemainingTime();
            }
        }

        private void ShowRemainingTime()
        {
            // Clamped at 0 so an expired offer shows zero instead of a negative duration; e.g. end
            // 500 and now 520 gives 0.
            TimeRemaining.text = Localize.Duration(Mathf.Max(0f, endTime - Time.realtimeSinceStartup));
        }
    }
}
