using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to finishing a construction. Cost is a field because the cost validator fills it
    /// through an out argument; it stays null when no skip price was computed.
    /// </summary>
    public class FinishBuildingConstructionConfirmVO
    {
        public CommandStatusEnum Status { get; set; }

        public IPlayerBaseSlotModel Slot { get; set; }

        public List<CostInfoPropertiesVO> Cost;
    }
}
