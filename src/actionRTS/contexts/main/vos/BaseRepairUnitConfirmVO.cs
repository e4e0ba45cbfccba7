using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// What start and finish repair confirmations share, so one handler can serve both.
    /// </summary>
    public class BaseRepairUnitConfirmVO
    {
        public BaseRepairUnitConfirmVO()
        {
            Costs = new List<CostInfoPropertiesVO>();
        }

        public CommandStatusEnum Status { get; set; }

        public ServerEntityKey ModelUniqueId { get; set; }

        public IPlayerBaseUnitModel UnitModel { get; set; }

        public List<CostInfoPropertiesVO> Costs { get; set; }
    }
}
