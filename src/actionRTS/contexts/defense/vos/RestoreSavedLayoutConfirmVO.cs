/*
 * Result of restoring the saved layout. It holds the restored layout, storage and requirement
 * lists, and a separate MapModel field next to Layout.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class RestoreSavedLayoutConfirmVO
    {
        public CommandStatusEnum Status;
        public IMapModel Layout;
        public List<IDefenseStorageItemModel> Storage;
        public List<IDefenseRequirementItemModel> Requirements;
        public IMapModel MapModel;
    }
}
