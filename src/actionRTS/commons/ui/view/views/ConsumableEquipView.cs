/*
 * Renders one slot from its ItemVo and routes taps back to the owner. Init stores the slot type,
 * rewires the three buttons and starts loading the icon configuration, then clears the selection
 * and redraws. SetConsumable is the path that swaps the shown item: it toggles the empty and
 * filled containers, the unequip button, the amount and the icon. The icon depends on two things
 * that can arrive in either order, the item and the icon configuration, so both SetConsumable and
 * the load callback call UpdateIcon.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// One equip slot of a unit (combat or booster): shows the equipped consumable and its amount, or
    /// an empty state. Tapping the slot selects it, the portrait opens the item info, and the unequip
    /// button takes the item off. Callbacks get the equipped consumable's level id (0 when empty).
    /// </summary>
    public class ConsumableEquipView : MonoBehaviour
    {
        [SerializeField]
        protected Button SlotButton;

        [SerializeField]
        protected Button PortraitButton;

        [SerializeField]
        protected Button UnequipButton;

        [SerializeField]
        protected Image ItemImage;

        [SerializeField]
        protected NumberLocalizer AmountText;

        [SerializeField]
        protected GameObject EmptyContainer;

        [SerializeField]
        protected GameObject FilledContainer;

        [SerializeField]
        protected GameObject SelectedHighlight;

        /// <summary>
        /// Stays null until the asset load started in Init answers; until then UpdateIcon hides the
        /// image.
        /// </summary>
        private IconsConfiguration iconsConfiguration;

        public ConsumableSlotType SlotType { get; private set; }

        /// <summary>
        /// The equipped consumable, or null when the slot is empty.
        /// </summary>
        public ConsumableItemVO ItemVo { get; private set; }

        public bool IsEmpty
        {
            get { return ItemVo == null; }
        }

        public bool IsSelected { get; private set; }

        /// <summary>
        /// Amount shown in the slot; setting it also writes it into the equipped item's VO.
        /// </summary>
        public int Amount
        {
            get { return ItemVo != null ? ItemVo.ConsumableAmount : 0; }
            // On an empty slot only the text changes: the value is not stored, so the getter still
            // returns 0. Example: on an empty slot, setting Amount to 5 shows 5 but reads back 0.
            set
            {
                if (ItemVo != null)
                {
                    ItemVo.ConsumableAmount = value;
                }

                if (AmountText != null)
                {
                    AmountText.Value = value;
                }
            }
        }

        /// <summary>
        /// 0 stands for an empty slot in the selection and unequip callbacks.
        /// </summary>
        private int LevelId
        {
            get { return ItemVo != null ? ItemVo.ConsumableLevelId : 0; }
        }

        public void Init(ConsumableSlotType slotType, UnityAction<ConsumableItemVO> onInfoTapped, UnityAction<int> onUnequipTapped, UnityAction<int> onSelected)
        {
            SlotType = slotType;

            if (SlotButton != null)
            {
                // Listeners are cleared first so that calling Init again replaces the handlers
                // instead of adding a second set.
                SlotButton.onClick.RemoveAllListeners();
                // LevelId is read when the button is clicked, so the callback reports the item
                // equipped at that moment, not the one equipped when Init ran.
                SlotButton.onClick.AddListener(() => { if (onSelected != null) onSelected(LevelId); });
            }

            if (PortraitButton != null)
            {
                PortraitButton.onClick.RemoveAllListeners();
                PortraitButton.onClick.AddListener(() =>
                {
                    if (IsEmpty)
                    {
                        // an empty portrait acts as the slot itself
                        if (onSelected != null) onSelected(LevelId);
                    }
                    else if (onInfoTapped != null)
                    {
                        onInfoTapped(ItemVo);
                    }
                });
            }

            if (UnequipButton != null)
            {
                UnequipButton.onClick.RemoveAllListeners();
                // Clicks on an empty slot are ignored, though SetConsumable also hides this button
                // in that case.
                UnequipButton.onClick.AddListener(() => { if (!IsEmpty && onUnequipTapped != null) onUnequipTapped(LevelId); });
            }

            // Requested only while no configuration is held; without an AssetProvider the icon
            // stays hidden. The callback may arrive later and draws the icon for whatever item is
            // set by then.
            if (iconsConfiguration == null && AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration", delegate(IconsConfiguration configuration)
                {
                    iconsConfiguration = configuration;
                    UpdateIcon();
                });
            }

            SetSelected(false);
            // Redraws the current item, which is null on a fresh view, so the slot starts in the
            // empty state.
            SetConsumable(ItemVo);
        }

        /// <summary>
        /// Shows the given consumable in the slot; null shows the empty state.
        /// </summary>
        public void SetConsumable(ConsumableItemVO itemVo)
        {
            ItemVo = itemVo;
            bool empty = IsEmpty;

            if (EmptyContainer != null)
            {
                EmptyContainer.SetActive(empty);
            }

            if (FilledContainer != null)
            {
                FilledContainer.SetActive(!empty);
            }

            if (UnequipButton != null)
            {
                UnequipButton.gameObject.SetActive(!empty);
            }

            if (AmountText != null)
            {
                AmountText.Value = Amount;
            }

            UpdateIcon();
        }

        public void SetSelected(bool selected)
        {
            IsSelected = selected;
            if (SelectedHighlight != null)
            {
                SelectedHighlight.SetActive(selected);
            }
        }

        private void UpdateIcon()
        {
            if (ItemImage == null)
            {
                return;
            }

            Sprite sprite = null;
            if (!IsEmpty && iconsConfiguration != null)
            {
                sprite = iconsConfiguration.GetSpriteForConsumable(ItemVo.ConsumableName);
            }

            // The image is hidden when the slot is empty, the configuration has not loaded yet, or
            // it returns no sprite for the name; SetNativeSize then sizes it to the sprite.
            ItemImage.gameObject.SetActive(sprite != null);
            if (sprite != null)
            {
                ItemImage.sprite = sprite;
                ItemImage.SetNativeSize();
            }
        }
    }
}
