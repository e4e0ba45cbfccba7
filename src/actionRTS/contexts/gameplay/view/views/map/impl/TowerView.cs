using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.components.effect;
using com.elroria.assetbundle.assetprovider;
using System.Collections;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
	/// <summary>
	/// Enemy tower view that aims a turret and barrel at a target, plays shot effects and sounds,
	/// and on destruction swaps its model for ruins before sinking the platform and destroying
	/// itself.
	/// </summary>
	public class TowerView : WeaponView, IDestructibleView, IEnemyWeaponView, IModelReference, IRotatableView, IWeaponView
	{
        #region Variables

        /// <summary>
        /// Height of 10f used for the disappear animation.
        /// </summary>
        public new const float disappearHeight = 10f;

        /// <summary>
        /// Time it takes for the visual projectile of this tower to travel to the target.
        /// </summary>
        public const float projectileTravelTime = 0.2f;
        #region Main Config
        /// <summary>
        /// The angular speed specifies the rotation speed of the tower's turret in degrees per seconds.
        /// It is used for computing the aiming duration.
        /// </summary>
        public float angularSpeed = 45f;

        /// <summary>
        /// The time this tower waits before setting the shooting state to false.
        /// </summary>
        public float shotEffectDuration = 0.5f;

        /// <summary>
        /// The turret
        /// </summary>
        [Header("General Config")]
        public Transform turret;

        /// <summary>
        /// The barrel
        /// </summary>
        public Transform barrel;

        /// <summary>
        /// A game object which determines the current end point of the barrel.
        /// </summary>
        public Transform barrelEndPoint;

        /// <summary>
        /// Can create a muzzle flash or more effects on the barrel.
        /// </summary>
        public EffectInstantiator BarrelEffectInstantiator;

        /// <summary>
        /// The explosion effect, which will played when this tower is detroyed.
        /// </summary>
        public GameObject explosionEffectPrefab;

        /// <summary>
        /// Spawned at a target's aim point and parented to that target, so it moves with the target
        /// and is destroyed with it.
        /// </summary>
        public GameObject unitHitEffect;
        #endregion Main Config

        #region GameObjects
        /// <summary>
        /// The model of the tower which is hidden when it is destructed.
        /// </summary>
        public GameObject modelObject;

        /// <summary>
        /// The platform which is moved down at the end of the destroy animation.
        /// </summary>
        public GameObject platformObject;

        /// <summary>
        /// The ruins which are shown when the model object is hidden.
        /// </summary>
        public GameObject ruinsObject;

        /// <summary>
        /// The decal which is shown below the ruins.
        /// Optional.
        /// </summary>
        public GameObject decalObject;
		#endregion GameObjects

		/// <summary>
		/// Some towers may only need to rotate around the y-axis.
		/// In that case this flag (if set to true) prevents the barrel rotation in the x-axis.
		/// </summary>
		public bool restrainTurretRotationToYAxis;

        /// <summary>
		/// Used for determining if this towers is a boss tower.
		/// </summary>
		public bool isBossTower;
        #endregion Variables
        #region Declarations
        /// <summary>
        /// An optional animator that plays via trigger but does not have its own states.
        /// </summary>
        public Animator animator;

		/// <summary>
		/// The projectile prefab fired by this tower.
		/// </summary>
		public GameObject projectile;

        /// <summary>
        /// A tower should play a hitting animation if this trigger is set.
        /// </summary>
        protected readonly int HitAnimationHash = Animator.StringToHash("isHit");

		/// <summary>
		/// A tower should play a shooting animation if this trigger is set.
		/// </summary>
		protected readonly int ShootingAnimationHash = Animator.StringToHash("isShooting");
		#endregion Declarations
		#region Override Functions
		/// <summary>
		/// Aim point is the tower's own root transform, so anything aiming at the tower targets its
		/// pivot, not the turret or model.
		/// </summary>
		public override Transform AimPoint
		{
			get
			{
				return this.transform;
			}
		}

        /// <summary>
        /// Gets an indication about whether this unit is a boss unit.
        /// </summary>
        /// <value><b>true</b> if this unit is a boss unit; otherwise <b>false</b>.</value>
        public bool IsBossTower
        {
            get { return isBossTower; }
        }

        /// <summary>
        /// Tag the tower.
        /// </summary>
        protected override void Awake ()
		{
			base.Awake ();
			// Overwrites any tag set on the prefab; other code that checks for "Tower" relies on
			// this running in Awake.
			this.tag = "Tower";
		}
		/// <summary>
        /// Returns a projectile prefab to be instantiated, based on the passed target unit type.
        /// </summary>
        /// <returns>The projectile prefab for target.</returns>
        public override Projectile GetProjectileForUnitType (UnitType targetType)
		{
			// A tower without a projectile prefab returns null for every target type; the target
			// type is never used to pick a prefab.
			if (projectile == null) {
				return null;
			}
			// Also null when the prefab has no Projectile component.
			Projectile prefab = projectile.GetComponent<Projectile> ();
			return prefab;
		}

		/// <summary>
		/// Gets or sets the angle to aim the tower at.
		/// </summary>
		/// <value>The rotation angle.</value>
		public float RotationAngle
        {
			get {
				// Yaw is stored with a 90 degree offset: a local y euler angle of 0 reads as 90,
				// and setting 180 writes a local yaw of 90.
				return gameObject.transform.localRotation.eulerAngles.y + 90;
			}
			set {
                // Replaces the whole local rotation, so any x or z tilt on the root is reset to
                // zero.
                gameObject.transform.localRotation = Quaternion.Euler(0, value - 90, 0);
			}
		}
		/// <summary>
		/// Gets a position between the barrels end point and the turret's position, that would lead to a hit on the targetpoint, if the target would not move.
		/// </summary>
		/// <returns>The barrel end point for target.</returns>
		/// <param name="targetPoint">Target position to look at.</param>
		public override Vector3 GetBarrelEndPointForTarget (Vector3 targetPoint, UnitType targetType)
		{
			var currentEndPoint = GetCurrentBarrelEndPoint (targetType);

			// Only the length of the current barrel vector is kept; its direction is replaced by
			// the direction toward the target.
			var offset = currentEndPoint - turret.position;
			var distance = Vector3.Magnitude (offset);
			var turretToTarget = targetPoint - (Vector3)turret.position;
			var turretToTargetDir = turretToTarget.normalized;
			// Example: turret at the origin, barrel end 2 units away and a target at (0,0,10) give
			// an end point of (0,0,2).
			var barrelEndPointTest = turretToTargetDir * distance;
			// When the target sits exactly on the turret position, normalized gives zero and the
			// result is the turret position itself.
			var endPoint = barrelEndPointTest + (Vector3)turret.position;
			return endPoint;
		}

		/// <summary>
		/// Get the barrel's end position.
		/// </summary>
		/// <param name="targetType">Target type.</param>
		public override Vector3 GetCurrentBarrelEndPoint (UnitType targetType)
		{
			return barrelEndPoint.position;
		}
		/// <summary>
		/// Tries to trigger the animation with the given hash token. 
		/// This will only work if there is an animator available and setup in the prefab, and only if this animator is initialized.
		/// </summary>
		/// <param name="hash">A hash token for the animated state.</param>
		protected void TriggerAnimation (int hash)
		{
			// Silently does nothing when no animator is assigned or it is not initialized yet, so
			// towers without animations need no setup.
			if (animator != null && animator.isInitialized) {
				animator.SetTrigger (hash);
			}
		}
		/// <summary>
		/// Gets the time the turret needs to turn towards the target position.
		/// </summary>
		/// <param name="targetPoint">Target position the turret should aim at.</param>
		public override float GetAimingDuration (Vector3 targetPoint, UnitType targetType)
		{
            var turretToTarget = targetPoint - (Vector3)turret.position;

			// Full 3D angle between the turret's forward and the target, including any pitch, not
			// only the yaw that the rotation coroutine turns.
			var rotationAngle = Vector3.Angle(turret.forward, turretToTarget);

			// Example: 90 degrees at 45 degrees per second gives 2 seconds. A speed of zero or
			// less yields 0 to avoid dividing by zero, meaning the turret never turns.
			float duration = (angularSpeed <= 0) ? 0 : ((float)rotationAngle / angularSpeed);
			return duration;
		}

		/// <summary>
		/// A Coroutine for rotating smoothly towards the current target.
		/// </summary>
		/// <returns>IEnumerator for StartCoroutine.</returns>
		/// <param name="prepareDuration">Not used by <cref>TowerView</cref>.</param>
		/// <param name="totalDuration">The time until the rotation should be completed.</param>
		protected override IEnumerator RotateToTargetAnimation (float prepareDuration, float totalDuration)
		{
			var elapsed = 0.0f;

			while (elapsed < totalDuration) {
				//stop when the target is lost
				if (Target == null) {
					// The loop checks Target every frame, so setting Target to null ends the
					// rotation on the next frame.
					break;
				}

				// Added before the slerp, so the very first frame already uses a nonzero fraction.
				elapsed += Time.deltaTime;

				//Calculate a target that has the same height as the turret
				var distanceToTarget = Vector3.Dot(turret.up, Target.position - turret.position);
				// Projects the target onto the turret's plane so the turret only yaws around its
				// own up axis.
				var targetPoint = Target.position - turret.up * distanceToTarget;

				if (angularSpeed > 0) {
					//Rotate the turret around the y-axis
					var wantedTurretRotation = Quaternion.LookRotation(targetPoint - turret.position, turret.up);
                    // The slerp starts from the current rotation with a fraction that grows toward
                    // 1, so the turret eases in and reaches the wanted rotation when elapsed
                    // reaches totalDuration.
                    turret.rotation = Quaternion.Slerp(
                        turret.rotation,
						wantedTurretRotation,
						elapsed / totalDuration);
				}
				// The barrel pitch is applied even when angularSpeed is zero, as long as pitching
				// is allowed and a barrel is assigned.
				if (!restrainTurretRotationToYAxis && barrel!=null) {
					//Rotate barrel around x-axis
					var wantedBarrelDirection = new Vector3(0, distanceToTarget, (targetPoint - transform.position).magnitude);
                    Quaternion wanterBarrelRotation = Quaternion.LookRotation(wantedBarrelDirection);
                    barrel.localRotation = Quaternion.Slerp(
                        barrel.localRotation,
                        wanterBarrelRotation,
						elapsed / totalDuration);

				}

				// When totalDuration is zero or less the loop never runs and no rotation is
				// applied.
				yield return null;
			}
		}

        public override float GetShootingDuration(Vector3 targetPoint, UnitType targetType)
        {
            // Fixed travel time that ignores distance and target type.
            return projectileTravelTime;
        }

        /// <summary>
        /// Initiates the shooting animation towards the given target position.
		/// The shot will stop after a duration of <see cref="shotEffectDuration"/>.
        /// </summary>
        /// <param name="targetPoint">Target position to shoot at.</param>
        public override void ShootAt (Vector3 targetPoint, UnitType targetType)
		{
			// Each call starts its own coroutine, so overlapping shots trigger the animation,
			// sound and burst again.
			StartCoroutine (PlayShootingAnimation ());
		}

		/// <summary>
		/// Play the shooting animation.
		/// </summary>
		protected virtual IEnumerator PlayShootingAnimation ()
		{
			// Play shooting animation
			TriggerAnimation (ShootingAnimationHash);

			// Play shoot sound
			AudioManager.Instance.Play (ShootSound);

			// Throws if no BarrelEffectInstantiator is assigned, since it is used without a null
			// check.
			BarrelEffectInstantiator.InstantiateBurst ();
            // Nothing happens after this wait; it only keeps the coroutine alive for
            // shotEffectDuration.
            yield return new WaitForSeconds (shotEffectDuration);

		}

		/// <summary>
		/// Displays the hit effect on target.
		/// </summary>
		/// <param name="targetView">Target view.</param>
		public void DisplayHitEffectOnTarget(IDestructibleView targetView)
		{

			if(unitHitEffect != null)
			{
                // The effect is only parented to the target and never destroyed here, so it lives
                // until the target is destroyed or the effect removes itself.
                GameObject expl = (GameObject)UnityEngine.Object.Instantiate(unitHitEffect, targetView.AimPoint.position, Quaternion.identity);
                expl.transform.SetParent(targetView.Object.transform);
			}
		}

		/// <summary>
		/// Tower taking damage, play hit animation if alive
		/// </summary>
		/// <param name="healthTaken">Health taken.</param>
		public override void TakeDamage(float healthTaken)
		{
			// The hit trigger fires after the base damage handling on every call; this method does
			// not check whether the tower is still alive.
			base.TakeDamage(healthTaken);
			TriggerAnimation(HitAnimationHash);
		}
		/// <summary>
		/// Performs the destroy animation.
		/// </summary>
		public override void DestroyAnimation ()
		{
			base.DestroyAnimation ();

			// The destroy sequence runs as a coroutine on this object, so deactivating the tower
			// before it ends stops it.
			StartCoroutine (PerformDestroy ());
		}

		private IEnumerator PerformDestroy ()
		{
			if (explosionEffectPrefab) {
				UnityEngine.Object.Instantiate (explosionEffectPrefab, modelObject.transform.position, Quaternion.identity);
			}
			// Turns off the root BoxCollider so the wreck no longer collides with anything; a
			// tower without one throws here.
			gameObject.GetComponent<BoxCollider>().enabled = false;
            modelObject.SetActive (false);

			if (ruinsObject != null) {
                ruinsObject.SetActive (true);
			}
			if (decalObject != null) {
				// The decal material name comes from the current setting name plus "_Ruin_Decal".
				string settingName = AssetSettingService.Instance.GetCurrentSetting().ToString();
				string decalAssetName = settingName + "_Ruin_Decal";
				
				// Loading is asynchronous, so the decal may show after the platform has started to
				// sink. If the asset is missing, the decal still shows with the material it
				// already has.
				AssetProvider.Instance.GetAsset<Material>(decalAssetName , (material) => {
					if(material != null)
					{
						decalObject.GetComponent<Renderer>().sharedMaterial = material;
					}
					decalObject.SetActive(true);
				});
                
			}
            // The ruins stay visible for the inherited delay before the sink starts.
            yield return new WaitForSeconds (disappearDelayAfterExplosion);
			
            // iTween calls RemoveAfterExplosion by name through SendMessage, so renaming that
            // method breaks removal without any compile error.
            iTween.MoveBy (platformObject, iTween.Hash ("amount", new Vector3 (0, -disappearHeight, 0), "time", disappearTime, "easetype", iTween.EaseType.easeInCubic, "space", Space.World, "oncompletetarget", gameObject, "oncomplete", "RemoveAfterExplosion"));
		}

		/// <summary>
		/// Removes this tower from the scene.
		/// </summary>
		protected void RemoveAfterExplosion ()
		{
			if(decalObject != null)
			{
				// The decal is moved to the tower's parent before the tower is destroyed, so the
				// decal stays in the scene.
				decalObject.transform.parent = gameObject.transform.parent;
			}

			UnityEngine.Object.Destroy (gameObject);
		}
		#endregion Override Functions
	}
}
