/*
 * Read-only contract for damageable map objects: a destructible flag, current and maximum health
 * as 64-bit values, score, support tool point and reward XP values, and a headquarter flag.
 */
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface IDestructible : ICloneable, IBattleEntity, IVisualComponent {
        bool IsDestructible { get; }
        long HealthPoints { get; }
        long MaxHealthPoints { get; }
        long ScorePoints { get; }
        bool IsHeadQuarter { get; }
        long SupportToolPoints { get; }
        long RewardUnitXP { get; }
    }
}
