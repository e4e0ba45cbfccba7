/*
 * Places a single storage item, given by its balancing id, on a layout slot given by its key.
 * Execute resolves both, validates them, places the item through DefenseService and answers on the
 * confirm signal. On failure the answer carries only the status and a single error; on success it
 * also carries the new item, the affected storage entry and requirement, the layout and the full
 * storage list.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {

    public class PlaceItemCommand : Command {

        /// <summary>
        /// This id is used directly as the storage lookup key in GetDefenseStorageItem.
        /// </summary>
        [Inject]
        public int BalancingId { get; set; }

        [Inject]
        public ServerEntityKey SlotId { get; set; }

        [Inject]
        public PlaceItemConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        public override void Execute()
        {
            var item = DefenseService.GetDefenseStorageItem(BalancingId);
            var slot = DefenseService.GetSlotFromCurrentLayout(SlotId);
            // Validate runs before any placement, so a failed check leaves the layout untouched.
            var error = Validate(item, slot);
            if (error != PlaceItemConfirmVO.ErrorType.None)
            {
                ConfirmSignal.Dispatch(new PlaceItemConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = error
                });
                return;
            }
            // The returned actor is sent back as DefenseItem so listeners can show the placed
            // item.
            var actor = DefenseService.PlaceItemOnSlot(item, slot);
            ConfirmSignal.Dispatch(new PlaceItemConfirmVO
            {
                Status = CommandStatusEnum.Success,
                DefenseItem = actor,
                SlotId = slot.ModelUniqueId,
                StorageChange = item,
                RequirementChange = DefenseService.GetDefenseRequirementFor(item.Type),
                MapModel = DefenseService.GetCurrentLayout(),
                StorageItems = DefenseService.GetDefenseStorageItems()
            });
        }

        /// <summary>
        /// The checks run in a fixed order and return the first error found. The item checks come
        /// first because the requirement lookup reads item.Type, and the slot null check comes
        /// before slot.Position is read.
        /// </summary>
        private PlaceItemConfirmVO.ErrorType Validate(IDefenseStorageItemModel item, ITileModel slot)
        {
            if (item == null)
            {
                return PlaceItemConfirmVO.ErrorType.InvalidItemId;
            }

            // Any amount below 1, including negative values, counts as zero stock.
            if (item.AvailableAmount < 1)
            {
                return PlaceItemConfirmVO.ErrorType.AmountIsZero;
            }

            if (slot == null)
            {
                return PlaceItemConfirmVO.ErrorType.InvalidSlotId;
            }

            var requirement = DefenseService.GetDefenseRequirementFor(item.Type);
            // A fulfilled requirement means this item type is already at its required amount, so
            // placing another would exceed it.
            if (requirement.IsFulfilled)
            {
                return PlaceItemConfirmVO.ErrorType.MaximumAmountReached;
            }

            // Occupancy is checked by the slot's position, not by its key.
            var actor = DefenseService.GetItemFromCurrentLayout(slot.Position);
            if (actor != null)
            {
                return PlaceItemConfirmVO.ErrorType.SlotOccupied;
            }

            return PlaceItemConfirmVO.ErrorType.None;
        }
    }
}
