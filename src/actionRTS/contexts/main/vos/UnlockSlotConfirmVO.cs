using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to a slot unlock, paid with resources or with hard currency.
    /// </summary>
    public class UnlockSlotConfirmVO
    {
        public UnlockSlotConfirmVO()
        {
            Costs = new List<CostInfoPropertiesVO>();
        }

        public CommandStatusEnum Status { get; set; }

        public IPlayerBaseSlotModel SlotModel { get; set; }

        public bool IsUnlockForHardCurrency { get; set; }

        public List<CostInfoPropertiesVO> Costs { get; set; }
    }
}
