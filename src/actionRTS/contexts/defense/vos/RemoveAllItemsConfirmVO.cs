/*
 * Result of clearing all items from the layout. It has a status but no error field, and returns
 * the changed storage and requirement models together with the map model.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class RemoveAllItemsConfirmVO
    {
        public CommandStatusEnum Status;
        public List<IDefenseStorageItemModel> StorageChanges;

        public List<IDefenseRequirementItemModel> RequirementChanges { get; set; }

        public IMapModel MapModel;
    }
}
