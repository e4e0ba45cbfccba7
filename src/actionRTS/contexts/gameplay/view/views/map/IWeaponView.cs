/*
 * Weapon view contract: shoot and damage sounds, a hidden state with a setter call, and aiming and
 * shooting calls keyed by the target's unit type, each paired with a duration query.
 */
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IWeaponView : IDestructibleView
    {
        AudioClipEnum ShootSound { get; }
        AudioClipEnum DamageTargetSound { get; }
        bool IsHidden { get; }
        void SetHidden(bool hidden);
        /// <summary>
        /// Picks the projectile to use for the target's unit type.
        /// </summary>
        Projectile GetProjectileForUnitType(UnitType unitType);
        Vector3 GetBarrelEndPointForTarget(Vector3 targetPoint, UnitType targetType);
        Vector3 GetCurrentBarrelEndPoint(UnitType targetType);
        float GetShootingDuration(Vector3 targetPoint, UnitType targetType);
        void ShootAt(Vector3 targetPoint, UnitType targetType);
        float GetAimingDuration(Vector3 position, UnitType targetType);
        /// <summary>
        /// Unlike ShootAt, this aims at a Transform rather than a point, and the caller supplies
        /// both the total and the prepare duration.
        /// </summary>
        void AimAt(Transform target,UnitType targetType, float totalDuration, float prepareDuration);
    }
}
