/*
 * Enemy weapon contract: a drawable weapon entity that adds the unit type it targets.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface IEnemyWeapon : ICloneable, IBattleEntity, IVisualComponent, IWeapon {
        UnitType TargetType { get; }
    }
}
