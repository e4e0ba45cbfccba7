/*
 * Result of removing one item from the layout. It carries the removed item, single storage and
 * requirement changes, the map model and the full storage list.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class RemoveItemConfirmVO
    {
        /// <summary>
        /// There is no None member, so a new instance has Error equal to InvalidItem; check Status
        /// before reading Error.
        /// </summary>
        public enum ErrorType
        {
            InvalidItem,
            CannotRemoveUpgradingItem,
            InternalError
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public IVisualComponent RemovedItem;
        public IDefenseStorageItemModel StorageChange;
        public IDefenseRequirementItemModel RequirementChange { get; set; }
        public IMapModel MapModel;
        public List<IDefenseStorageItemModel> StorageItems;
    }
}
