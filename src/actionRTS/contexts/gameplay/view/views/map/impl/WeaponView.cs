using UnityEngine;
using System.Collections;
using com.elroria.actionRTS.balancing.gen.enums;
using System.Collections.Generic;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio.util;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
	/// <summary>
	/// A destructible map object which carries a weapon.
	/// </summary>
	public abstract class WeaponView : com.elroria.actionRTS.contexts.gameplay.view.views.map.commons.DestructibleView, IWeaponView
	{
		#region Variables
		#region General Towers
		/// <summary>
		/// The target the turret should follow.
		/// </summary>
		protected Transform Target;
        #endregion General Towers
        #region Sounds
        /// <summary>
        /// Clip names are stored as strings and converted when read through the properties below.
        /// </summary>
        [Header("Weapon Sounds")]
        [AudioClipEnum]
        public string SoundShoot;

		[AudioClipEnum]
		public string SoundDamageTarget;
        #endregion Sounds
        #endregion Variables
        #region Get Functions

        /// <summary>
        /// Gets the shoot sound.
        /// </summary>
        /// <value>The shoot sound.</value>
        public AudioClipEnum ShootSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundShoot); }
        }

        /// <summary>
        /// Gets the damage target sound.
        /// </summary>
        /// <value>The damage target sound.</value>
        public AudioClipEnum DamageTargetSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundDamageTarget); }
        }
        /// <summary>
        /// Gets the specified projectile prefab, based on the passed target unit type.
        /// </summary>
        /// <param name="unitType">The type of the target, the projectile prefab should be used on.</param>
        public virtual Projectile GetProjectileForUnitType(UnitType unitType)
        {
            return null;
        }
        #endregion Get Functions
        #region Functions

        /// <summary>
        /// Gets the position for firing the weapon at the target with the given type.
        /// This point does not equal the weapon's barrels end point.
        /// </summary>
        /// <param name="targetPoint">The target's position.</param>
        /// <param name="targetType">The target's type.</param>
        public virtual Vector3 GetBarrelEndPointForTarget(Vector3 targetPoint, UnitType targetType)
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Gets the weapon's barrel end point, which was the point at which the fired projectiles spawn.
        /// </summary>
        /// <param name="targetType">The target type, used for firing.</param>
        public virtual Vector3 GetCurrentBarrelEndPoint (UnitType targetType)
		{
			return Vector3.zero;
		}

		/// <summary>
		/// Gets the aiming duration which this weapon will need to aim at the targetPoint, if the weapon is fired always at the current position.
		/// </summary>
		/// <returns>The aiming duration.</returns>
		/// <param name="targetPoint">The point to rotate to.</param>
		/// <param name="targetType">The type of the target.</param>
		public virtual float GetAimingDuration (Vector3 targetPoint, UnitType targetType)
		{
			return 0;
		}

		/// <summary>
		/// Starts the rotation of a target with the given follow speed. A coroutine is used.
		/// When the rotation has to be stopped, just set <see cref="Target"/> to null.
		/// </summary>
		/// <param name="target">The position of the target.</param>
		/// <param name="targetType">The target type.</param>
		/// <param name="totalDuration">The total duration of the rotation.</param>
		/// <param name="prepareDuration">The preparation duration of the rotation.</param>
		public virtual void AimAt (Transform target, UnitType targetType, float totalDuration, float prepareDuration)
		{
			// Storing the target first matters, because the coroutine reads Target every frame and
			// stops once it becomes null.
			Target = target;
			// Every call starts another coroutine without stopping earlier ones, so rotations
			// already running keep going as long as Target stays non-null.
			StartCoroutine (RotateToTargetAnimation(prepareDuration, totalDuration));
		}

		/// <summary>
		/// A coroutine that should rotate the weapon towards the target.
		/// </summary>
		/// <returns>The IEnumerator.</returns>
		/// <param name="prepareDuration">Prepare duration of the rotation.</param>
		/// <param name="totalDuration">Total duration of the rotation.</param>
		protected virtual IEnumerator RotateToTargetAnimation (float prepareDuration, float totalDuration)
		{
			// The default waits one frame and then ends without rotating.
			yield return null;
		}


		/// <summary>
		/// Gets the shooting duration for the given position.
		/// </summary>
		/// <returns>The shooting duration.</returns>
		/// <param name="targetPoint">The target point.</param>
		/// <param name="targetType">The target type.</param>
		public virtual float GetShootingDuration (Vector3 targetPoint, UnitType targetType)
		{
			return 0;
		}

        /// <summary>
        /// Performs the shooting animationas if the turret was aimed at the given position before.
        /// A projectile should be spawned and move towards that point with an animation,
        /// but it should not cause any damage.
        /// </summary>
        /// <param name="targetPoint">The target point for the animation.</param>
        /// <param name="targetType">The target type.</param>
        public virtual void ShootAt (Vector3 targetPoint, UnitType targetType)
		{

		}

		public bool IsHidden { get; private set; }
        /// <summary>
        /// Show or hide entire weapon turret visuals.
        /// </summary>
        /// <param name="hidden"></param>
        public virtual void SetHidden(bool hidden) { IsHidden = hidden; }
        #endregion Functions
	}
}
