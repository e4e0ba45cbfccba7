using System.Collections;
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;
using com.elroria.actionRTS.balancing.gen.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    /// A tower that fires a separate air projectile, sound and barrel effect at air units, and the
    /// inherited ground shot at everything else.
    /// </summary>
    public class ComboTowerView : TowerView
    {
        /// <summary>
        ///   Sound played when shooting at air units
        /// </summary>
        [Header("Air Projectiles")]
        [AudioClipEnum]
        public string SoundShootAir;

        /// <summary>
        ///   Spawns an particle system for shots fired at air units
        /// </summary>
        public components.effect.EffectInstantiator BarrelEffectInstantiatorAir;

        /// <summary>
        ///   Prefab for an projectile fired in the air
        /// </summary>
        public GameObject airProjectile;

        /// <summary>
        ///   Duration of the shot effect
        /// </summary>
        public float airShotEffectDuration = 0.5f;

        /// <summary>
        ///   Shoot sound for air attacks
        /// </summary>
        public AudioClipEnum AirShootSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundShootAir); }
        }

        /// <summary>
        ///   Plays an shooting animation
        /// </summary>
        public override void ShootAt(Vector3 targetPoint, UnitType targetType)
        {
            // Only Air uses the air path; every other unit type takes the ground animation.
            if (targetType == UnitType.Air)
                StartCoroutine(PlayAirShootingAnimation());
            else
                StartCoroutine(PlayShootingAnimation());
        }

        /// <summary>
        ///   Gets the correct projectile for the target type
        /// </summary>
        public override Projectile GetProjectileForUnitType(UnitType targetType)
        {
            // Returns null when the matching prefab is not assigned.
            if (targetType == UnitType.Air)
                return airProjectile == null ? null : airProjectile.GetComponent<Projectile>();

            return projectile == null ? null : projectile.GetComponent<Projectile>();
        }

        /// <summary>
        ///   Plays the shooting animation, sound and barrel effect for a shot at an air unit
        /// </summary>
        private IEnumerator PlayAirShootingAnimation()
        {
            TriggerAnimation(ShootingAnimationHash);
            AudioManager.Instance.Play(AirShootSound);

            BarrelEffectInstantiatorAir.InstantiateBurst();
            // Holds the coroutine for the effect duration; nothing runs after the wait.
            yield return new WaitForSeconds(airShotEffectDuration);
        }
    }
}
