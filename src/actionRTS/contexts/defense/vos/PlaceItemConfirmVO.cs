/*
 * Result of placing a storage item on a layout slot. It holds a status, an error kind, the placed
 * item and its slot key, single storage and requirement changes, the resulting map model and the
 * full storage list.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class PlaceItemConfirmVO
    {
        /// <summary>
        /// None is the first member and therefore the default for a new instance.
        /// </summary>
        public enum ErrorType
        {
            None,
            InvalidItemId,
            MaximumAmountReached,
            AmountIsZero,
            InvalidSlotId,
            SlotOccupied
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public IVisualComponent DefenseItem;
        public ServerEntityKey SlotId;
        public IDefenseStorageItemModel StorageChange;
        public IDefenseRequirementItemModel RequirementChange;
        public IMapModel MapModel;
        public List<IDefenseStorageItemModel> StorageItems;
    }
}
