using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// What construction and upgrade confirmations share: the slot concerned, whether it was an
    /// instant (hard currency) order, and the cost lines that were checked.
    /// </summary>
    public class BaseBuildingConstructionUpgradeVO
    {
        public BaseBuildingConstructionUpgradeVO()
        {
            Costs = new List<CostInfoPropertiesVO>();
        }

        public IPlayerBaseSlotModel Slot { get; set; }

        public bool IsInstant { get; set; }

        public List<CostInfoPropertiesVO> Costs { get; set; }
    }
}
