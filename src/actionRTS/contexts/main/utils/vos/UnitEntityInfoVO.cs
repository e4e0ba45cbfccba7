/*
 * Plain holder with an empty constructor and settable properties: a unit entity, its type, a map
 * permission flag and two consumable models; nothing here checks them.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
namespace com.elroria.actionRTS.contexts.main.utils.vos
{
    public class UnitEntityInfoVO
    {
        public UnitEntityInfoVO()
        {
        }

        public bool IsUnitAllowedOnMap { get; set; }
        public UnitType UnitType { get; set; }
        public UnitEntity Entity { get; set; }

        public ConsumableModel ConsumableBooster { get; set; }
        public ConsumableModel ConsumableCombat { get; set; }
    }
}
