using System;

namespace com.elroria.actionRTS.balancing.gen.enums
{
    /// <summary>
    /// UnitCombat to DefenseBooster are 1 to 4 here, just as in ConsumableSlotType.
    /// </summary>
    [Serializable]
    public enum PackageType
    {
        UnitXp,
        UnitCombat,
        UnitBooster,
        DefenseCombat,
        DefenseBooster,
    }
}
