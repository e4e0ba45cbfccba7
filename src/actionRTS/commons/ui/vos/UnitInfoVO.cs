/*
 * Unit data for info views. It adds identity, type, repair timing and costs, map permission, two
 * consumable slots and stats to the level, XP and health fields inherited from UnitInfoVOBase.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class UnitInfoVO : UnitInfoVOBase
    {
        /// <summary>
        /// The type starts as None and both consumable slots start empty.
        /// </summary>
        public UnitInfoVO()
        {
            UnitType = UnitType.None;
            CombatConsumable = null;
            BoosterConsumable = null;
        }

        public ServerEntityKey ServerEntityKey { get; set; }

        public string UnitName { get; set; }

        public UnitType UnitType { get; set; }

        /// <summary>
        /// Nothing is stored here: each read goes through ServerEntityKey.EntityToken.ElementId, so
        /// the value follows whatever key is assigned at that moment.
        /// </summary>
        public int UnitEntityId
        {
            get { return ServerEntityKey.EntityToken.ElementId; }            
        }

        public int UnitLevelId { get; set; }

        public float RepairFinishingTimeInFuture { get; set; }

        public float RepairTime { get; set; }

        public long RepairSteelCost { get; set; }

        public long RepairSkipHardCurrencyCost { get; set; }

        public bool IsUnitAllowedOnMap { get; set; }

        public ConsumableItemVO CombatConsumable { get; set; }

        public ConsumableItemVO BoosterConsumable { get; set; }

        public List<StatInfoPropertiesVO> Stats { get; set; }
    }
}
