/*
 * Carries the result of finishing an item upgrade: the upgraded item, the storage contents, the
 * map model and the related costs.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class FinishItemUpgradeConfirmVO
    {
        public IVisualComponent UpgradingItem;
        public List<IDefenseStorageItemModel> StorageItems;
        public IMapModel MapModel;
        public List<CostInfoPropertiesVO> Costs;
    }
}
