using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    /// <summary>
    /// UnitCombat to DefenseBooster are 1 to 4 here, just as in ConsumableSlotType. Default is a plain
    /// reward package (type "default"), which quest rewards unwrap to its first reward.
    /// </summary>
    [Serializable]
    public enum PackageType
    {
        UnitXp,
        UnitCombat,
        UnitBooster,
        DefenseCombat,
        DefenseBooster,
        Default,
    }
}
