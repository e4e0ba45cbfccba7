/*
 * Slot kinds for consumables, where None is 0 and DefenseBooster 4.
 */
using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    [Serializable]
    public enum ConsumableSlotType
    {
        None,
        UnitCombat,
        UnitBooster,
        DefenseCombat,
        DefenseBooster,
    }
}
