using System.Collections;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.balancing.gen.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    /// Routes every weapon query and command to one of two towers: Ground type to antiLandTower and
    /// every other type to antiAirTower.
    /// </summary>
    public class HeadquarterView : BuildingView, IDestructibleView, IEnemyWeaponView, IModelReference, IRotatableView, IWeaponView
    {
        /// <summary>
        ///   Tower for air attacks
        /// </summary>
        public TowerView antiAirTower;

        /// <summary>
        ///   Tower for ground attacks
        /// </summary>
        public TowerView antiLandTower;

        /// <summary>
        ///   Prefab which should be instantiated when this headquarter died
        /// </summary>
        public components.effect.SequencePrefabInstantiator SequencePrefabInstantiator;

        /// <summary>
        ///   GameObject which should be displayed instead of the main model object after destruction
        /// </summary>
        public GameObject ruinsObject;

        #region IWeaponView

        private float _rotationAngle;

        /// <summary>
        ///   Primary tower rotation angle.
        /// </summary>
        public float RotationAngle
        {
            get { return _rotationAngle; }
            // Both towers always share the headquarters' rotation angle, and both must be
            // assigned.
            set
            {
                _rotationAngle = value;
                antiAirTower.RotationAngle = value;
                antiLandTower.RotationAngle = value;
            }
        }

        /// <summary>
        ///   Projectile fired by weapon
        /// </summary>
        public Projectile Projectile { get; private set; }

        /// <summary>
        ///   Returns the time interval that a weapon needs to fire at a given position, ie how long the weapon needs
        ///   until from one shot at the position of the unit to the next one
        /// </summary>
        public override float GetShootingDuration(Vector3 targetPoint, UnitType targetType)
        {
            // Only Ground goes to the land tower, so any non-Ground type, including ones added
            // later, goes to the air tower.
            if (targetType == UnitType.Land)
            {
                return antiLandTower.GetShootingDuration(targetPoint, targetType);
            }

            return antiAirTower.GetShootingDuration(targetPoint, targetType);
        }

        /// <summary>
        ///   Returns the aiming duration for this combat entity when it starts to rotate to a new target
        /// </summary>
        /// <returns>The total aiming duration.</returns>
        /// <param name="position">World position of the target unit.</param>
        /// <param name="targeType">Type of target. See UnitType enum for values.</param>
        public override float GetAimingDuration(Vector3 position, UnitType targeType)
        {
            if (targeType == UnitType.Land)
            {
                return antiLandTower.GetAimingDuration(position, targeType);
            }

            return antiAirTower.GetAimingDuration(position, targeType);
        }

        /// <summary>
        ///   Plays an appropriate shooting animation
        /// </summary>
        public override void ShootAt(Vector3 targetPoint, UnitType targetType)
        {
            if (targetType == UnitType.Land)
            {
                antiLandTower.ShootAt(targetPoint, targetType);
            }
            else
            {
                antiAirTower.ShootAt(targetPoint, targetType);
            }
        }

        public override void AimAt(Transform target, UnitType targetType,
                                   float totalDuration, float prepareDuration)
        {
            if (targetType == UnitType.Land)
            {
                antiLandTower.AimAt(target, targetType, totalDuration, prepareDuration);
            }
            else
            {
                antiAirTower.AimAt(target, targetType, totalDuration, prepareDuration);
            }
        }

        /// <summary>
        ///   Returns the appropriate projectile for the system
        /// </summary>
        public override Projectile GetProjectileForUnitType(UnitType targetType)
        {
            // Reads the towers' projectile prefabs directly and returns null if the chosen one is
            // unassigned.
            var correctProjectile = targetType == UnitType.Land ? antiLandTower.projectile : antiAirTower.projectile;

            if (correctProjectile == null)
                return null;

            return correctProjectile.GetComponent<Projectile>();
        }

        public override Vector3 GetBarrelEndPointForTarget(Vector3 targetPoint, UnitType targetType)
        {
            if (targetType == UnitType.Land)
            {
                return antiLandTower.GetBarrelEndPointForTarget(targetPoint, targetType);
            }
            return antiAirTower.GetBarrelEndPointForTarget(targetPoint, targetType);
        }

        public override Vector3 GetCurrentBarrelEndPoint(UnitType targetType)
        {
            if (targetType == UnitType.Land)
            {
                return antiLandTower.GetCurrentBarrelEndPoint(targetType);
            }
            return antiAirTower.GetCurrentBarrelEndPoint(targetType);
        }

        #endregion

        #region IEnemyWeaponView

        /// <summary>
        /// Headquarters show no hit effect on their target.
        /// </summary>
        public void DisplayHitEffectOnTarget(IDestructibleView targetView)
        {
        }

        #endregion

        public bool IsBossTower
        {
            get { return false; }
        }

        /// <summary>
        ///   Handles the ruins instead of only using the main model
        /// </summary>
        protected override IEnumerator PerformDestroy()
        {
            // The destroyed sound plays only through the sequence callback, so without a
            // SequencePrefabInstantiator no sound is played.
            if (SequencePrefabInstantiator)
            {
                SequencePrefabInstantiator.PrefabInstantiatedCallback = () => AudioManager.Instance.Play(DestroyedSound);
                SequencePrefabInstantiator.RunSequence();
            }

            // The model is hidden right away, without waiting for the effect sequence.
            modelObject.SetActive(false);

            if (ruinsObject != null)
                ruinsObject.SetActive(true);

            yield return null;
        }
    }
}
