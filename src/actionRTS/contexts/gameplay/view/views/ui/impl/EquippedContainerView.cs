/*
 * Shows two consumable slots, a combat item and a booster, each with an icon and a help popover.
 * Init fills the icons and popover texts from a unit buffer value object and remembers the
 * placeholder key of each slot's amount text. SetConsumableAmount then writes fresh counts under
 * those keys and hides empty slots, or the whole container when both are empty. Init must run
 * first, or the keys stay null and no popover count is updated.
 */
using Core.Localization;
using com.elroria.actionRTS.localization.vos;
using System.Collections;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class EquippedContainerView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// The placeholder key of each slot's amount text. It stays null when the slot has no
        /// amount text, and count updates are then skipped.
        /// </summary>
        private string slot1AmountTextReplacement;
        private string slot2AmountTextReplacement;

        public void Init(UnitBufferVo unitBufferVo)
        {
            InitConsumableIcon(ImageSlot1, unitBufferVo.CombatItemIcon);
            InitSlotText(HelpPopoverSlot1, unitBufferVo.CombatSlotDescription, unitBufferVo.CombatSlotAmount, out slot1AmountTextReplacement);

            InitConsumableIcon(ImageSlot2, unitBufferVo.BoosterItemIcon);
            InitSlotText(HelpPopoverSlot2, unitBufferVo.BoosterSlotDescription, unitBufferVo.BoosterSlotAmount, out slot2AmountTextReplacement);
        }

        /// <summary>
        /// The description is added before the amount text. SetConsumableAmount writes to Texts[1],
        /// which relies on the amount being the second text added.
        /// </summary>
        private void InitSlotText(PopoverTriggerView popover, TextLocalizeVO description, TextLocalizeVO remainingAmount, out string amountTextReplacement)
        {
            amountTextReplacement = null;
            popover.AddText(description.TextId, description.Replacements);
            if (remainingAmount != null && !string.IsNullOrEmpty(remainingAmount.TextId))
            {
                // Takes the first key in the replacements' enumeration order as the amount
                // placeholder. With a single replacement, that is its only key.
                var key = new ArrayList(remainingAmount.Replacements.Keys);
                amountTextReplacement = key[0].ToString();
                popover.AddText(remainingAmount.TextId, remainingAmount.Replacements);
            }
        }

        private void InitConsumableIcon(Image slotImage, Sprite consumableSprite)
        {
            // A null sprite leaves the image as it is. Otherwise the image is resized to the
            // sprite's pixel size.
            if (consumableSprite != null)
            {
                slotImage.sprite = consumableSprite;
                slotImage.SetNativeSize();
            }
        }

        public void SetConsumableAmount(int combatAmount, int boosterAmount)
        {
            if (!string.IsNullOrEmpty(slot1AmountTextReplacement))
            {
                HelpPopoverSlot1.Texts[1].TextReplacements[slot1AmountTextReplacement] = Localize.Number(combatAmount);
            }
            if (!string.IsNullOrEmpty(slot2AmountTextReplacement))
            {
                HelpPopoverSlot2.Texts[1].TextReplacements[slot2AmountTextReplacement] = Localize.Number(boosterAmount);
            }

            // For example, 0 combat items and 2 boosters shows only slot 2, while 0 and 0
            // deactivates the whole container.
            Slot1.SetActive(combatAmount > 0);
            Slot2.SetActive(boosterAmount > 0);
            gameObject.SetActive(combatAmount > 0 || boosterAmount > 0);
        }

        [SerializeField]
        public GameObject Slot1;
        [SerializeField]
        public GameObject Slot2;
        [SerializeField]
        protected Image ImageSlot1;
        [SerializeField]
        protected Image ImageSlot2;
        [SerializeField]
        protected PopoverTriggerView HelpPopoverSlot1;
        [SerializeField]
        protected PopoverTriggerView HelpPopoverSlot2;
    }
}
