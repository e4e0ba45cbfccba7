using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Answer to repairing every damaged unit at once for hard currency.
    /// </summary>
    public class RepairAllUnitsConfirmVO
    {
        public RepairAllUnitsConfirmVO()
        {
            Units = new List<IPlayerBaseUnitModel>();
        }

        public CommandStatusEnum Status { get; set; }

        public List<IPlayerBaseUnitModel> Units { get; set; }

        public long MissingHardCurrency { get; set; }
    }
}
