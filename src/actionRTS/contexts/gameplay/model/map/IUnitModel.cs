/*
 * Player unit contract: a destructible weapon with a level and a unit type, plus battle state such
 * as dead and spawned flags, a fuel spawn cost with a can-spawn flag, a steel repair cost, and max
 * and remaining shot counters with a read-only has-shots flag.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.map
{
    public interface IUnitModel : ICloneable, IBattleEntity, IDestructible, IWeapon
    {
        int Level { get; }
        UnitType Type { get; }
        bool IsDead { get; set; }
        long SpawnCostFuel { get; set; }
        bool CanSpawnForFuel { get; set; }
        long RepairCostSteel { get; set; }
        bool IsSpawned { get; set; }
        int MaxShots { get; set; }
        int RemainingShots { get; set; }
        bool HasShotsLeft { get; }
    }
}
