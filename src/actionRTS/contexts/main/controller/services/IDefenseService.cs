/*
 * Defense layout contract with an Init call. It holds a current layout as an IMapModel, lists
 * defense storage items and requirements, and edits the layout by placing, moving, rotating,
 * removing and finishing upgrades of items on slot tiles, with calls to restore the saved layout
 * and to mark or check its saved state on the server side.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.main.controller.services
{
    public interface IDefenseService
    {
        void Init();
        void SetActiveLayout(DefenseLayoutMappingsVO mappings);
        IMapModel GetCurrentLayout();
        void RestoreSavedLayout();
        void CurrentLayoutSavedOnServerSide();
        bool CurrentLayoutIsSaved();
        List<IDefenseStorageItemModel> GetDefenseStorageItems();
        List<IDefenseRequirementItemModel> GetDefenseRequirements();
        void AddDefenseStorageItem(IVisualComponent item);
        IDefenseStorageItemModel GetDefenseStorageItem(int balancingId);

        List<ITileModel> GetSuitableSlotsFromCurrentLayout(int balancingId);
        List<ITileModel> GetEmptySuitableSlotsFromCurrentLayout(int balancingId);
        /// <summary>
        /// Slot lookup is overloaded by server entity key or by grid position;
        /// GetItemFromCurrentLayout below has the same pair.
        /// </summary>
        ITileModel GetSlotFromCurrentLayout(ServerEntityKey slotId);
        ITileModel GetSlotFromCurrentLayout(GridIndex position);
        List<ITileModel> GetEmptySlotsFromCurrentLayout(DefenseStorageItemType type);
        IVisualComponent GetItemFromCurrentLayout(ServerEntityKey defenseItemId);
        IVisualComponent GetItemFromCurrentLayout(GridIndex position);
        /// <summary>
        /// Takes a slot and a balancing id, the same id type used by the suitable-slot queries
        /// above.
        /// </summary>
        bool SlotAllowsItem(ITileModel slot, int balancingId);
        /// <summary>
        /// Takes a storage item and a target slot and returns the layout component for the placed
        /// item.
        /// </summary>
        IVisualComponent PlaceItemOnSlot(IDefenseStorageItemModel storageItem, ITileModel slot);
        /// <summary>
        /// Goes the other way from PlaceItemOnSlot: takes a layout item and returns a storage item
        /// model.
        /// </summary>
        IDefenseStorageItemModel RemoveItemFromCurrentLayout(IDefenseItemModel item);
        List<IDefenseStorageItemModel> RemoveAllItemsFromCurrentLayout();
        bool RotateItemOnCurrentLayout(IVisualComponent item);
        void FinishUpgradeItem(IVisualComponent item);
        IVisualComponent MoveItemOnCurrentLayout(IVisualComponent item, GridIndex position);
        IDefenseRequirementItemModel GetDefenseRequirementFor(DefenseStorageItemType itemType);
        IVisualComponent GetUpgradingItem();
    }
}
