/*
 * Fills every unfulfilled defense requirement by placing items from storage onto empty layout
 * slots, then reports the result through a confirm signal. Execute collects the unfulfilled
 * requirements and handles each in two passes. The first pass fills auto-layout slots, in
 * ascending AutoDefensePriority order, with the highest-level in-stock item matching each slot's
 * preferred item. The second pass covers any remaining shortfall with the best item for the
 * requirement type, placed on a random suitable empty slot. Each placement goes through
 * DefenseService.PlaceItemOnSlot, and every shortfall is folded into a single error value that is
 * both logged and returned.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense;
using strange.extensions.command.impl;
using System.Linq;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {

    public class PerformAutoLayoutCommand : Command {

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public PerformAutoLayoutConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public LogAutoLayoutErrorSignal LogErrorSignal { get; set; }

        /// <summary>
        /// Pairs a storage item with the slot it should go on. The default value has both fields
        /// null, which callers treat as "no match", so they check both fields before placing
        /// anything.
        /// </summary>
        struct AutoLayoutMapping
        {
            public IDefenseStorageItemModel StorageItem;
            public ITileModel Slot;
        }

        public override void Execute()
        {
            var requirementsToFulfill = CheckForMissingRequirements();
            // An empty list means every requirement is already fulfilled. In that case the command
            // fails with AlreadyFulfilled and sends back the current requirements, storage and
            // layout unchanged.
            if (requirementsToFulfill == null || requirementsToFulfill.Count == 0)
            {
                ConfirmSignal.Dispatch(new PerformAutoLayoutConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = PerformAutoLayoutConfirmVO.ErrorType.AlreadyFulfilled,
                    RequirementChanges = DefenseService.GetDefenseRequirements(),
                    StorageChanges = DefenseService.GetDefenseStorageItems(),
                    MapModel = DefenseService.GetCurrentLayout()
                });
                return;
            }

            // These lists collect only what actually changed. The Contains checks below keep each
            // requirement and storage item in the list once, even when several placements touch
            // it.
            var itemChanges = new System.Collections.Generic.List<IVisualComponent>();
            var storageChanges = new System.Collections.Generic.List<IDefenseStorageItemModel>();
            var requirementChanges = new System.Collections.Generic.List<IDefenseRequirementItemModel>();
            var resultStatus = CommandStatusEnum.Success;
            var resultError = PerformAutoLayoutConfirmVO.ErrorType.None;
            // The first shortfall found sets resultError; later shortfalls can only widen it or
            // replace it with NotEnoughItems.
            bool foundAnyError = false;
            for (int r = 0; r < requirementsToFulfill.Count; r++)
            {
                IDefenseRequirementItemModel requirement = requirementsToFulfill[r];
                // For example, a requirement of 5 with 3 already placed gives 2 placements to
                // attempt.
                int amountMissing = requirement.RequiredAmount - requirement.CurrentAmount;

                // Empty slots for this requirement's type are fetched again from the current
                // layout for each requirement, so earlier placements are taken into account.
                var emptySlots = DefenseService.GetEmptySlotsFromCurrentLayout(requirementsToFulfill[r].Type);
                var freeAutoSlots = FilterAutoLayoutSlotsFrom(emptySlots);
                // In the preferred pass, each step takes the first remaining auto slot whose
                // preferred item is in stock. The pass stops early when no slot can be matched,
                // leaving the rest to the fallback pass.
                for (int i = 0; i < amountMissing; i++)
                {
                    var mapping = MappingForAutoLayoutSlot(freeAutoSlots);
                    if (mapping.StorageItem != null && mapping.Slot != null)
                    {
                        var item = DefenseService.PlaceItemOnSlot(mapping.StorageItem, mapping.Slot);
                        itemChanges.Add(item);
                        if (requirementChanges.Contains(requirement) == false)
                        {
                            requirementChanges.Add(requirement);
                        }
                        if (storageChanges.Contains(mapping.StorageItem) == false)
                        {
                            storageChanges.Add(mapping.StorageItem);
                        }
                        // Removing the used slot stops MappingForAutoLayoutSlot from offering it
                        // again on the next step.
                        freeAutoSlots.Remove(mapping.Slot);
                        emptySlots.Remove(mapping.Slot);
                    }
                    else
                    {
                        break;
                    }
                }

                // The shortfall is recomputed from the model rather than counted locally, so it
                // reflects whatever CurrentAmount holds after the placements.
                amountMissing = requirement.RequiredAmount - requirement.CurrentAmount;
                if (amountMissing > 0)
                {
                    // Example: requirement A still lacks items with 2 auto slots left over, giving
                    // NotEnoughPreferrableItems. Requirement B then lacks items with 0 slots left,
                    // and the second else-if widens the error to
                    // NotEnoughPreferrableSlotsAndItems. Once NotEnoughItems is set, neither
                    // else-if matches again.
                    if (foundAnyError == false)
                    {
                        foundAnyError = true;
                        // Leftover auto slots mean slots existed but no matching item was in
                        // stock; no leftover slots means the preferred slots ran out.
                        resultError = freeAutoSlots.Count > 0 ? PerformAutoLayoutConfirmVO.ErrorType.NotEnoughPreferrableItems : PerformAutoLayoutConfirmVO.ErrorType.NotEnoughAutoLayoutSlots;
                    }
                    else if (freeAutoSlots.Count > 0 && resultError == PerformAutoLayoutConfirmVO.ErrorType.NotEnoughAutoLayoutSlots)
                    {
                        resultError = PerformAutoLayoutConfirmVO.ErrorType.NotEnoughPreferrableSlotsAndItems;
                    }
                    else if (freeAutoSlots.Count == 0 && resultError == PerformAutoLayoutConfirmVO.ErrorType.NotEnoughPreferrableItems)
                    {
                        resultError = PerformAutoLayoutConfirmVO.ErrorType.NotEnoughPreferrableSlotsAndItems;
                    }

                    // The fallback pass places the best in-stock item for the type on a randomly
                    // chosen suitable empty slot. It stops as soon as no item or slot can be
                    // found.
                    for (int i = 0; i < amountMissing; i++)
                    {
                        var mapping = MappingForRandomSlot(requirement.Type);
                        if (mapping.StorageItem != null && mapping.Slot != null)
                        {
                            var item = DefenseService.PlaceItemOnSlot(mapping.StorageItem, mapping.Slot);
                            itemChanges.Add(item);
                            if (requirementChanges.Contains(requirement) == false)
                            {
                                requirementChanges.Add(requirement);
                            }
                            if (storageChanges.Contains(mapping.StorageItem) == false)
                            {
                                storageChanges.Add(mapping.StorageItem);
                            }
                            freeAutoSlots.Remove(mapping.Slot);
                            emptySlots.Remove(mapping.Slot);
                        }
                        else
                        {
                            break;
                        }
                    }

                    amountMissing = requirement.RequiredAmount - requirement.CurrentAmount;
                    if (amountMissing > 0)
                    {
                        // Only a shortfall that survives the fallback pass fails the command, and
                        // NotEnoughItems overwrites any earlier error. A requirement completed by
                        // the fallback keeps Success but still carries the error from its
                        // preferred pass.
                        resultStatus = CommandStatusEnum.Failed;
                        resultError = PerformAutoLayoutConfirmVO.ErrorType.NotEnoughItems;
                    }
                }
            }

            if (foundAnyError)
            {
                // The error is logged whenever the preferred pass fell short, even if the fallback
                // then completed everything.
                LogErrorSignal.Dispatch(resultError);
            }

            // Unlike the AlreadyFulfilled case, only the changed requirements and storage items
            // are sent here, together with every placed item and the resulting layout.
            ConfirmSignal.Dispatch(new PerformAutoLayoutConfirmVO
            {
                Status = resultStatus,
                Error = resultError,
                RequirementChanges = requirementChanges,
                DefenseItemChanges = itemChanges,
                StorageChanges = storageChanges,
                MapModel = DefenseService.GetCurrentLayout()
            });
        }

        /// <summary>
        /// Picks the best storage item first, then a random empty slot that suits that item's
        /// BalancingId. If either lookup finds nothing, it returns the empty mapping.
        /// </summary>
        private AutoLayoutMapping MappingForRandomSlot(DefenseStorageItemType type)
        {
            var storageItem = FindBestStorageItemForType(type);
            if (storageItem != null)
            {
                var openSlots = DefenseService.GetEmptySuitableSlotsFromCurrentLayout(storageItem.BalancingId);
                if (openSlots != null && openSlots.Count > 0)
                {
                    // Range with int arguments excludes the upper bound, so the index stays
                    // between 0 and Count - 1.
                    var slot = openSlots[UnityEngine.Random.Range(0, openSlots.Count)];
                    return new AutoLayoutMapping { Slot = slot, StorageItem = storageItem };
                }
            }

            return new AutoLayoutMapping();
        }

        /// <summary>
        /// Returns null when nothing of the type is in stock or the type is not one of the three
        /// handled here.
        /// </summary>
        private IDefenseStorageItemModel FindBestStorageItemForType(DefenseStorageItemType type)
        {
            if (type == DefenseStorageItemType.RatingObject)
            {
                // The rating object is looked up by a fixed balancing id and returned only while
                // it is in stock.
                var item = DefenseService.GetDefenseStorageItem(111000000);
                if (item.AvailableAmount > 0)
                {
                    return item;
                }

                return null;
            }

            if (type == DefenseStorageItemType.Tower)
            {
                var items = DefenseService.GetDefenseStorageItems();
                var towers = new System.Collections.Generic.List<IDefenseStorageItemModel>();
                var itemsCount = items.Count;
                for (int i = 0; i < itemsCount; i++)
                {
                    var item = items[i];
                    // Items with zero available stock are skipped so that only placeable items are
                    // ranked.
                    if (item.Type != DefenseStorageItemType.Tower || item.AvailableAmount == 0)
                    {
                        continue;
                    }
                    AddUsingLevelOrder(item, towers);
                }

                if (towers.Count > 0)
                {
                    // AddUsingLevelOrder keeps the list in descending Level order, so index 0 is
                    // the highest-level tower.
                    return towers[0];
                }

                return null;
            }

            if (type == DefenseStorageItemType.Other)
            {
                var items = DefenseService.GetDefenseStorageItems();
                var materials = new System.Collections.Generic.List<IDefenseStorageItemModel>();
                var itemsCount = items.Count;
                for (int i = 0; i < itemsCount; i++)
                {
                    var item = items[i];
                    if (item.Type != DefenseStorageItemType.Other || item.AvailableAmount == 0)
                    {
                        continue;
                    }
                    materials.Add(item);
                }

                if (materials.Count > 0)
                {
                    // Materials are not ranked; any in-stock one is chosen at random.
                    return materials[UnityEngine.Random.Range(0, materials.Count)];
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Scans the slots in list order, which is ascending priority, and returns the first one
        /// whose preferred item has stock. It returns the empty mapping if none does.
        /// </summary>
        private AutoLayoutMapping MappingForAutoLayoutSlot(System.Collections.Generic.List<ITileModel> slots)
        {
            var slotsCount = slots.Count;
            for (int s = 0; s < slotsCount; s++)
            {
                var slot = slots[s];
                var storageItem = FindStorageItemForAutoLayoutPreferredItem(slot.AutoDefensePreferredItem);
                if (storageItem != null)
                {
                    return new AutoLayoutMapping { Slot = slot, StorageItem = storageItem };
                }
            }

            return new AutoLayoutMapping();
        }

        /// <summary>
        /// Collects every in-stock storage item whose converted id equals the slot's preferred id
        /// and returns the one with the highest level, or null if there are none.
        /// </summary>
        private IDefenseStorageItemModel FindStorageItemForAutoLayoutPreferredItem(int preferredItemId)
        {
            var items = DefenseService.GetDefenseStorageItems();
            var list = new System.Collections.Generic.List<IDefenseStorageItemModel>();
            var itemsCount = items.Count;
            for (int i = 0; i < itemsCount; i++)
            {
                var item = items[i];
                if (item.AvailableAmount == 0)
                {
                    continue;
                }
                // The preferred id is compared against the id from ConvertLeveIdToGenericId, so
                // items of different levels that share a BuildingId all match the same preferred
                // item.
                var itemId = ConvertLeveIdToGenericId(item.BalancingId);
                if (itemId != preferredItemId)
                {
                    continue;
                }
                else
                {
                    AddUsingLevelOrder(item, list);
                    continue;
                }
            }

            if (list.Count > 0)
            {
                return list[0];
            }

            return null;
        }

        /// <summary>
        /// Inserts the item before the first entry of lower level, keeping the list in descending
        /// order with ties kept in arrival order. For example, with levels [5,3], adding 4 gives
        /// [5,4,3], and adding another 3 appends it to give [5,4,3,3].
        /// </summary>
        private void AddUsingLevelOrder(IDefenseStorageItemModel item, System.Collections.Generic.List<IDefenseStorageItemModel> list)
        {
            var count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (list[i].Level < item.Level)
                {
                    list.Insert(i, item);
                    return;
                }
            }

            list.Add(item);
        }

        /// <summary>
        /// Returns the BuildingId of the static level data for this balancing id. When no level
        /// data exists, the id is returned unchanged.
        /// </summary>
        private int ConvertLeveIdToGenericId(int balancingId)
        {
            var level = StaticDataService.GetBuildingLevel(balancingId);
            if (level != null)
            {
                return level.BuildingId;
            }
            return balancingId;
        }

        /// <summary>
        /// Keeps only the slots whose AutoDefensePreferredItem is above zero; slots with 0 or less
        /// are left to the fallback pass.
        /// </summary>
        private System.Collections.Generic.List<ITileModel> FilterAutoLayoutSlotsFrom(System.Collections.Generic.List<ITileModel> emptySlots)
        {
            var list = new System.Collections.Generic.List<ITileModel>();
            var allSlotsCount = emptySlots.Count;
            for (int s = 0; s < allSlotsCount; s++)
            {
                var slot = emptySlots[s];
                if (slot.AutoDefensePreferredItem > 0)
                {
                    AddUsingPriorityOrder(slot, list);
                }
            }

            return list;
        }

        /// <summary>
        /// Inserts the slot before the first entry of higher priority, keeping the list ascending
        /// with ties in arrival order. For example, with priorities [1,4], adding 2 gives [1,2,4].
        /// </summary>
        private void AddUsingPriorityOrder(ITileModel slot, System.Collections.Generic.List<ITileModel> list)
        {
            var count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (list[i].AutoDefensePriority > slot.AutoDefensePriority)
                {
                    list.Insert(i, slot);
                    return;
                }
            }

            list.Add(slot);
        }

        /// <summary>
        /// Returns a new list that is empty, never null, when every requirement reports
        /// IsFulfilled.
        /// </summary>
        private System.Collections.Generic.List<IDefenseRequirementItemModel> CheckForMissingRequirements()
        {
            var requirements = DefenseService.GetDefenseRequirements();
            var missingRequirements = new System.Collections.Generic.List<IDefenseRequirementItemModel>();
            var requirementsCount = requirements.Count;
            for (int i = 0; i < requirementsCount; i++)
            {
                if (requirements[i].IsFulfilled == false)
                {
                    missingRequirements.Add(requirements[i]);
                }
            }
            return missingRequirements;
        }
    }
}
