/*
 * Result of running the automatic layout. It holds a status, an error kind, separate change lists
 * for layout items, storage items and requirements, and the resulting map model.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class PerformAutoLayoutConfirmVO
    {
        /// <summary>
        /// None is the first member, so a new instance reports no error until one is set.
        /// </summary>
        public enum ErrorType
        {
            None,
            NotEnoughItems,
            AlreadyFulfilled,
            InternalError,
            NotEnoughPreferrableItems,
            NotEnoughAutoLayoutSlots,
            NotEnoughPreferrableSlotsAndItems
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public List<IVisualComponent> DefenseItemChanges;
        public List<IDefenseStorageItemModel> StorageChanges;
        public List<IDefenseRequirementItemModel> RequirementChanges;
        public IMapModel MapModel;
    }
}
