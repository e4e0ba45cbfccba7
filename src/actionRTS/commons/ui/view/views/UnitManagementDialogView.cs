/*
 * Drives a unit management dialog that shows one unit of a list at a time, with a combat slot, a
 * booster slot and a filtered consumable inventory. InitDialog stores the caller's callbacks,
 * wires the buttons and creates the number picker. It has to run before the slot and inventory
 * paths are used, because they call into the picker and the callbacks. Show then rebuilds the
 * inventory views, picks the initial slot and calls UpdateView and UpdateContainers. With no slot
 * selected the unit overview is visible; selecting a slot switches to the inventory, filtered by
 * the slot's package type and the unit. Equip and unequip requests go back to the caller as
 * consumable level IDs.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using Core.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.commons.ui.utils.enums;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class UnitManagementDialogView : DialogScreenView
    {
        #region Unity Inspector variables

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected Button CloseButton;

        [Header("Unit Navigation Bar")]
        [SerializeField]
        protected TextLocalizer Title;

        [SerializeField]
        protected TextLocalizer UnitName;

        [SerializeField]
        protected Button PreviousUnitButton;

        [SerializeField]
        protected Button NextUnitButton;

        [Header("Unit Overview")]
        [SerializeField]
        protected GameObject UnitOverviewContainer;

        [SerializeField]
        protected UnitInfoManagementView UnitOverviewInfo;

        [SerializeField]
        protected StatsView UnitStats;

        [Header("Unit Slots")]
        [SerializeField]
        protected ConsumableItemView ConsumableViewTemplate;

        [SerializeField]
        protected TextLocalizer SelectedItemName;

        [SerializeField]
        protected ConsumableEquipView CombatSlot;

        [SerializeField]
        protected ConsumableEquipView BoosterSlot;

        [Header("Number Picker")]
        [SerializeField]
        protected NumberPickerView NumberPickerTemplate;

        [SerializeField]
        protected Transform NumberPickerPlaceholder;

        [SerializeField]
        protected TextLocalizer NoConsumableEquippedText;

        [Header("Inventory")]
        [SerializeField]
        protected GameObject InventoryContainer;

        [SerializeField]
        protected ScrollRect InventoryScrollView;

        [SerializeField]
        protected TextLocalizer EmptyInventoryText;

        [SerializeField]
        protected Button ItemShopButton;

        [SerializeField]
        protected GridContentScroller InventoryAdvancedScroller;

        #endregion // Unity Inspector variables

        /// <summary>
        /// Set by UpdateView; UpdateInventory reads its UnitType and UnitEntityId to filter items.
        /// </summary>
        private UnitInfoVO SelectedUnit;

        /// <summary>
        /// Null means overview mode and non-null means inventory mode, as decided in
        /// UpdateContainers.
        /// </summary>
        private ConsumableEquipView selectedSlot;

        /// <summary>
        /// The inventory view whose level ID matches the selected slot's item, or the dummy view;
        /// the number picker takes amounts from it.
        /// </summary>
        private ConsumableItemView selectedConsumableInInventory;

        /// <summary>
        /// Created in InitInventory and kept out of inventoryViewList; it stands in for an equipped
        /// item that has no view in the inventory.
        /// </summary>
        private ConsumableItemView dummyInventoryConsumable;

        private NumberPickerView numberPicker;

        /// <summary>
        /// Rebuilt on each Show. BinarySearch in UpdateInventory uses the views' default comparer
        /// and assumes the list is already in that order.
        /// </summary>
        private List<ConsumableItemView> inventoryViewList;

        private List<UnitInfoVO> unitInfoList;

        private UnityAction OnClose;

        private UnityAction<int> OnEquipConsumableTapped;

        private UnityAction<int> OnUnequipConsumableTapped;

        private UnityAction<ConsumableSlotType> OnSlotChanged;

        private UnityAction<ConsumableItemVO> OnConsumableInfoTapped;

        /// <summary>
        /// Stays null until the asset callback fires, and is passed unchanged to every item view's
        /// Init.
        /// </summary>
        private IconsConfiguration iconsConfiguration;

        protected override void Awake()
        {
            base.Awake();
            // Without an asset provider the configuration is never loaded.
            if (AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset <IconsConfiguration>("IconsConfiguration", configuration => {
                    iconsConfiguration = configuration;
                });
            }
        }

        public void InitDialog(UnityAction onClose,
                               UnityAction showNextUnit,
                               UnityAction showPreviousUnit,
                               UnityAction<int> onEquipTapped,
                               UnityAction<int> onUnequipTapped,
                               UnityAction<ConsumableItemVO> onInfoTapped,
                               UnityAction<ConsumableSlotType> onSlotChanged,
                               UnityAction onUnitRepairTapped,
                               UnityAction onSkipUnitRepairTapped,
                               UnityAction  onTapItemShopButton)
        {
            OnClose = onClose;
            OnEquipConsumableTapped = onEquipTapped;
            OnUnequipConsumableTapped = onUnequipTapped;
            OnConsumableInfoTapped = onInfoTapped;
            OnSlotChanged = onSlotChanged;

            // Close leaves the dialog directly, while Back goes through OnCloseButtonTapped, which
            // first returns from the inventory to the overview.
            CloseButton.onClick.AddListener(OnClose);
            BackButton.onClick.AddListener(OnCloseButtonTapped);
            PreviousUnitButton.onClick.AddListener(showPreviousUnit);
            NextUnitButton.onClick.AddListener(showNextUnit);
            
            numberPicker = Instantiate(NumberPickerTemplate);
            numberPicker.transform.SetParent(NumberPickerPlaceholder, false);
            numberPicker.transform.localScale = Vector3.one;
            numberPicker.gameObject.SetActive(false);
            // These bounds are placeholders: UpdateSelectedSlot resets MaxValue and Value whenever
            // a filled slot is selected.
            numberPicker.Init(new NumberPickerVO
            {
                InitialValue = 0,
                MinValue = 1,
                MaxValue = 2,
                Interval = 1,
                OnValueChanged = OnNumberPickerValueChanged,
                ValueTextId = "consumables_inventory_ownedAmount",
                ValueTextIdReplacement = "{AMOUNT}",
                WrapAround = false,
                ShowMinMaxValueText = true,
                ShowSlider = true,
                IntervalButtons = false
            });
                        
            // The slot's tap handler ignores the level ID it receives and only selects that slot.
            CombatSlot.Init(ConsumableSlotType.UnitCombat, onInfoTapped, onUnequipTapped, consumableLevelId => OnSlotSelected(CombatSlot));
            BoosterSlot.Init(ConsumableSlotType.UnitBooster, onInfoTapped, onUnequipTapped, consumableLevelId => OnSlotSelected(BoosterSlot));

            UnitOverviewInfo.AddOnRepairListener(onUnitRepairTapped);
            UnitOverviewInfo.AddOnSkipRepairListener(onSkipUnitRepairTapped);
            if (ItemShopButton != null)
            {
                ItemShopButton.onClick.AddListener(onTapItemShopButton);
            }
        }

        private void OnCloseButtonTapped()
        {
            // While the inventory is showing, Back deselects the slot to return to the overview
            // instead of closing.
            if (InventoryContainer.activeInHierarchy)
            {
                OnSlotSelected(null);
            }
            else
            {
                OnClose();
            }
        }

        private void OnNumberPickerValueChanged(int value)
        {
            // Splits one total between slot and inventory. With 3 in the slot and 5 in the
            // inventory view, MaxValue is 8; picking 6 sets the slot to 6 and the inventory view
            // to 8 - 6 = 2.
            if (selectedSlot != null && selectedConsumableInInventory != null)
            {
                selectedSlot.Amount = value;
                selectedConsumableInInventory.Amount = numberPicker.MaxValue - value;
            }
        }

        public void Show(int currentUnit, UnitManagementDialogPropertiesVO unitManagementDialogVo)
        {
            unitInfoList = unitManagementDialogVo.UnitInfoList;
            // Must come before UpdateView, because UpdateInventory iterates the views and the
            // dummy that this creates.
            InitInventory(unitManagementDialogVo.PlayerInventoryItems);
            // If the requested type matches neither slot, selectedSlot keeps its previous value,
            // which is null on a first show and leads to the overview.
            if (unitManagementDialogVo.SelectedSlotType == CombatSlot.SlotType)
            {
                selectedSlot = CombatSlot;
            } else if (unitManagementDialogVo.SelectedSlotType == BoosterSlot.SlotType)
            {
                selectedSlot = BoosterSlot;
            }

            UpdateView(currentUnit);
            UpdateContainers();
        }

        public void UpdateView(int currentUnit)
        {
            // currentUnit is an index into unitInfoList; an index outside it throws
            // ArgumentOutOfRangeException.
            SelectedUnit = unitInfoList[currentUnit];

            UnitName.Text = LocalizeUtil.GetUnitNameTextId(SelectedUnit.UnitName);

            UnitOverviewInfo.SetProperties(SelectedUnit);
            UnitStats.Init(UnitUtils.GetBoostedStatList(SelectedUnit));
            CombatSlot.SetConsumable(SelectedUnit.CombatConsumable);
            BoosterSlot.SetConsumable(SelectedUnit.BoosterConsumable);

            // The inventory is updated first, because UpdateSelectedSlot reads the matching
            // inventory view's Amount to set the picker's maximum.
            UpdateInventory();
            UpdateSelectedSlot();
        }

        public void UpdateContainers()
        {
            // The title key switches between the overview title and the booster equip title
            // together with the containers.
            var isSlotsContainerActive = selectedSlot == null;
            UnitOverviewContainer.SetActive(isSlotsContainerActive);
            InventoryContainer.SetActive(!isSlotsContainerActive);
            Title.Text = isSlotsContainerActive ? "unitInformation_dialog_title" : "equipBoosters_dialog_title";
        }

        public void UpdateUnitOverview()
        {
            UnitOverviewInfo.UpdateRepairStatus();
        }

        public int GetCurrentlySelectedConsumableLevelId()
        {
            // Returns 0 when no slot is selected or the selected slot is empty.
            return selectedSlot == null || selectedSlot.IsEmpty ? 0 : selectedSlot.ItemVo.ConsumableLevelId;
        }

        public int GetCurrentlySelectedConsumableEquipAmount()
        {
            // Returns the picker's last value even while the picker is hidden.
            return numberPicker.Value;
        }

        private void OnSlotSelected(ConsumableEquipView slot)
        {
            // Tapping the slot that is already selected does nothing, while null, coming from
            // Back, always proceeds.
            if (slot == null || !slot.IsSelected)
            {
                // The caller is notified before any local state changes; deselecting reports
                // ConsumableSlotType.None.
                OnSlotChanged(slot != null ? slot.SlotType : ConsumableSlotType.None);

                // Emptiness must be captured before selectedSlot is reassigned below.
                var emptyBefore = selectedSlot == null || selectedSlot.IsEmpty;

                if (selectedSlot != null)
                {
                    selectedSlot.SetSelected(false);
                }

                selectedSlot = slot;

                // A full refresh happens when the earlier or the new selection is missing or empty;
                // moving from one filled slot to another is redrawn by the saved slot's confirmation.
                if (emptyBefore || slot == null || slot.IsEmpty)
                {
                    // we need to update here, because they will appear in every case:
                    // 1. something > empty
                    // 2. empty > something 
                    UpdateInventory();
                    UpdateSelectedSlot();
                    UpdateContainers();
                }
            }
        }
        
        private void UpdateSelectedSlot()
        {
            if (selectedSlot != null)
            {
                selectedSlot.SetSelected(true);

                var selectedItemVo = selectedSlot.ItemVo;
                // An empty slot shows the "no consumable" text and hides the name and the picker.
                SelectedItemName.gameObject.SetActive(!selectedSlot.IsEmpty);
                NoConsumableEquippedText.gameObject.SetActive(selectedSlot.IsEmpty);
                NumberPickerPlaceholder.gameObject.SetActive(!selectedSlot.IsEmpty);
                numberPicker.gameObject.SetActive(!selectedSlot.IsEmpty);

                if (!selectedSlot.IsEmpty)
                {
                    // The name key is built from the lowercased consumable name; the tier is
                    // inserted as plain digits.
                    SelectedItemName.AddReplacement("{BOOSTERNAME}", Localize.Text("consumable_" + selectedItemVo.ConsumableName.ToLower() + "_name"));
                    SelectedItemName.AddReplacement("{TIER}", selectedItemVo.ItemTier.ToString());

                    // When no inventory view matches, the maximum equals the amount already
                    // equipped, so the picker can only lower it.
                    var maxValueInInventory = selectedConsumableInInventory != null ? selectedConsumableInInventory.Amount : 0;
                    var currentAmount = selectedItemVo.ConsumableAmount;
                    numberPicker.MaxValue = currentAmount + maxValueInInventory;
                    numberPicker.Value = currentAmount;
                }
            }
            else
            {
                SelectedItemName.gameObject.SetActive(false);
                numberPicker.gameObject.SetActive(false);
                NumberPickerPlaceholder.gameObject.SetActive(false);
                NoConsumableEquippedText.gameObject.SetActive(false);
            }
        }

        private void InitInventory(List<IPlayerInventoryItemVO> itemList)
        {
            ClearInventoryView();

            // Every converted item becomes a hidden view; UpdateInventory decides which ones are
            // visible.
            var consumableVoList = ConsumableUtils.CreateConsumableVoListFromPlayerInventory(itemList);
            for (int i = 0; i < consumableVoList.Count; i++)
            {
                AddItemViewToInventoryList(consumableVoList[i]);
            }

            // Created after the clear, so each Show destroys the previous dummy and makes a new
            // one.
            dummyInventoryConsumable = Instantiate(ConsumableViewTemplate);
            dummyInventoryConsumable.transform.SetParent(InventoryScrollView.content.transform, false);
            dummyInventoryConsumable.transform.localScale = Vector3.one;
            dummyInventoryConsumable.gameObject.SetActive(false);
        }

        private void AddItemViewToInventoryList(ConsumableItemVO vo)
        {
            // The callbacks capture this vo and ignore the arguments passed to them.
            vo.OnPortraitClickCallback = (consumableLevelId, packageType) => OnConsumableInfoTapped(vo);
            vo.OnButtonClickCallback = (consumableLevelId, packageType) => OnInventoryItemButtonTapped(vo);

            var view = Instantiate(ConsumableViewTemplate);
            view.Init(vo, iconsConfiguration);
            view.transform.SetParent(InventoryScrollView.content.transform, false);
            view.transform.localScale = Vector3.one;
            view.gameObject.SetActive(false);
            inventoryViewList.Add(view);
        }

        private void UpdateInventory()
        {
            // In overview mode the inventory is left untouched.
            if (selectedSlot != null)
            {
                var unitType = SelectedUnit.UnitType;
                var showInventory = false;

                // Clears the dummy and the previous equipped marker before the match is recomputed
                // below.
                dummyInventoryConsumable.gameObject.SetActive(false);

                if (selectedConsumableInInventory != null)
                {
                    selectedConsumableInInventory.SetEquipped(false);
                }
                selectedConsumableInInventory = null;

                // -1 stands for an empty slot in the level ID comparison further down.
                var equippedItemLevelId = selectedSlot.IsEmpty ? -1 : selectedSlot.ItemVo.ConsumableLevelId;
                // Requires PackageType to have a member named exactly like the slot type;
                // otherwise Enum.Parse throws ArgumentException.
                var packageType = (PackageType) Enum.Parse(typeof(PackageType), selectedSlot.SlotType.ToString());
                for (int i = 0; i < inventoryViewList.Count; i++)
                {
                    var itemView = inventoryViewList[i];
                    var itemVo = itemView.ConsumableItemVo;

                    // An item is shown only if its category equals the slot's package type and
                    // either it is for both unit types or its unit type matches and the selected
                    // unit's entity ID appears among its allowed units' XmlIds.
                    var show = false;
                    // check packageType
                    if (itemView.ConsumableItemVo.ItemCategory == packageType)
                    {
                        // check for both or unitType
                        if (itemVo.ItemUnitType == UnitType.Both || itemVo.ItemUnitType == unitType)
                        {
                            // check allowedUnits
                            if (itemVo.ItemUnitType != UnitType.Both)
                            {
                                for (int j = 0; j < itemVo.AllowedUnit.Count; j++)
                                {
                                    var allowedUnit = itemVo.AllowedUnit[j];
                                    if (allowedUnit.XmlId == SelectedUnit.UnitEntityId)
                                    {
                                        show = true;
                                    }
                                }
                            }
                            else
                            {
                                show = true;
                            }
                        }
                    }

                    itemView.gameObject.SetActive(show);
                    showInventory |= show;

                    // The equipped match is checked regardless of visibility, so a hidden view can
                    // still become the selected inventory item.
                    if (itemVo.ConsumableLevelId == equippedItemLevelId)
                    {
                        selectedConsumableInInventory = itemView;
                        selectedConsumableInInventory.SetEquipped(true);
                    }
                }

                // add the currently equipped item to the list (if it is not in there)
                if (!selectedSlot.IsEmpty && selectedConsumableInInventory == null)
                {
                    // An equipped item with no inventory view is shown through a clone with amount
                    // 0, marked equipped so that tapping it unequips.
                    var dummyVo = selectedSlot.ItemVo.Clone();

                    dummyVo.OnButtonClickCallback = (consumableLevelId, itemPackageType) => OnInventoryItemButtonTapped(dummyVo);
                    dummyVo.OnPortraitClickCallback = (consumableLevelId, itemPackageType) => OnConsumableInfoTapped(dummyVo);
                    dummyVo.ItemViewStateEnum = ConsumableItemViewStateEnum.Equippable;
                    dummyVo.ConsumableAmount = 0;
                    dummyVo.IsEquipped = true;
                    dummyInventoryConsumable.Init(dummyVo, iconsConfiguration);

                    // When nothing equal is found, List.BinarySearch returns the bitwise
                    // complement of the insertion point: an insertion point of 2 comes back as -3,
                    // and ~(-3) is 2.
                    var insertIndex = ~(inventoryViewList.BinarySearch(dummyInventoryConsumable));
                    dummyInventoryConsumable.transform.SetSiblingIndex(insertIndex);
                    selectedConsumableInInventory = dummyInventoryConsumable;
                    dummyInventoryConsumable.gameObject.SetActive(true);
                }

                // The empty-inventory text appears only when nothing matched and the slot holds
                // nothing.
                EmptyInventoryText.gameObject.SetActive(!showInventory && selectedSlot.IsEmpty);

                // Scrolls to the equipped item when there is one, and to the top otherwise.
                if (selectedConsumableInInventory == null)
                {
                    InventoryAdvancedScroller.ScrollToTop();
                }
                else
                {
                    InventoryAdvancedScroller.ScrollToElement(selectedConsumableInInventory.gameObject);
                }
            }
        }

        private void ClearInventoryView()
        {
            inventoryViewList = new List<ConsumableItemView>();

            Transform contentTransform = InventoryScrollView.content;

            // Children are detached before Destroy because Unity destroys objects only at the end
            // of the frame; detaching empties the content right away.
            for (var i = contentTransform.childCount - 1; i >= 0; i--)
            {
                var t = contentTransform.GetChild(i);
                t.SetParent(null);
                Destroy(t.gameObject);
            }
        }

        private void OnInventoryItemButtonTapped(ConsumableItemVO vo)
        {
            // IsEquipped decides whether a tap means unequip or equip; the dummy always has it set
            // to true.
            if (vo.IsEquipped)
            {
                OnUnequipConsumableTapped(vo.ConsumableLevelId);
            }
            else
            {
                OnEquipConsumableTapped(vo.ConsumableLevelId);
            }
        }
    }
}
