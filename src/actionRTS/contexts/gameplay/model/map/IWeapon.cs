/*
 * Shooting contract for drawable battle entities: damage power, a minimum and maximum shooting
 * range, a settable hidden flag, stealth and ignore-shadowing flags, rotation and shooting angles,
 * and an enumeration of the tiles in range.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.model.map
{
    public interface IWeapon : ICloneable, IBattleEntity, IVisualComponent
    {
        int DamagePower { get; }
        int MinShootingRange { get; }
        int MaxShootingRange { get; }
        bool IsHidden { get; set; }
        bool IsStealth { get; }
        bool IsIgnoringShadowing { get; }
        float RotationAngle { get; }
        float ShootingAngle { get; }
        IEnumerable<GridIndex> GetTilesInRange();
    }
}
