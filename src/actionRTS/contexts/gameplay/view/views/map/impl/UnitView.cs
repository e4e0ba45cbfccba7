using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;
using com.elroria.actionRTS.balancing.gen.enums;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    /// Base view for player units: highlighting, range rings, movement and rotation timing, sounds,
    /// and the destroy sequence.
    /// </summary>
    public abstract class UnitView : WeaponView, IUnitView
    {
        #region Variables
        /// <summary>
        /// Height of 10f used for the disappear animation.
        /// </summary>
        public new const float disappearHeight = 10f;

        /// <summary>
        /// The object that is shown if this unit is highlighted.
        /// </summary>
        [Header("Unit View Properties")]
        public GameObject HighlightingObject;

        /// <summary>
        /// The object that is shown if the shooting range is displayed.
        /// </summary>
        public GameObject ShootingRangeObject;

        /// <summary>
        /// The object that is shown if the minimum unit shooting range is displayed.
        /// </summary>
        public GameObject ShootingRangeMinObject;
        /// <summary>
        /// The explosion effect, which will played when this unit is detroyed.
        /// </summary>
        public GameObject explosionEffectPrefab;

        /// <summary>
        /// Prefab for hit effect spawned ontop of enemy
        /// </summary>
        public GameObject enemyHitEffect;

        /// <summary>
        /// The model of the unit which is hidden when it is destructed.
        /// </summary>
        public GameObject modelObject;

        /// <summary>
        /// The ruins which are shown when the model object is hidden.
        /// </summary>
        public GameObject ruinsObject;

        /// <summary>
        /// The transform of that object is used as target point for the shortest camera zoom.
        /// </summary>
        public Transform cameraTarget;

        /// <summary>
        /// Bool for checking if this unit is performing rotation.
        /// </summary>
        protected bool isRotating = false;

        [Header("Unit View Sounds")]

        [AudioClipEnum]
        public string SoundIdle;

        [AudioClipEnum]
        public string SoundMove;

        [AudioClipEnum]
        public string SoundConfirm;

        [AudioClipEnum]
        public string SoundSelected;

        #endregion Variables

        #region Override Functions
        /// <summary>
        /// These overrides are made abstract again, so each concrete unit must supply its own
        /// shooting behaviour.
        /// </summary>
        public abstract override float GetShootingDuration(Vector3 targetPoint, UnitType targetType);

        public abstract override void ShootAt(Vector3 targetPoint, UnitType targetType);

        /// <summary>
        /// Get turret of tank.
        /// </summary>
        public abstract Transform Turret { get; }

        /// <summary>
        /// Check if tank is moving or not.
        /// </summary>
        /// <returns><c>true</c>, if tank is moving <c>false</c> otherwise.</returns>
        public abstract bool IsMoving { get; }

        /// <summary>
        /// Check is if this unit has a turret, which does not rotate.
        /// </summary>
        public abstract bool TurretDoesNotRotate { get; }

        /// <summary>
        /// Gets the projectile object.
        /// </summary>
        /// <value>The projectile.</value>
        public abstract Projectile Projectile { get; }

        /// <summary>
        /// Gets the moving duration, the unit will need to reach the end of the path.
        /// </summary>
        /// <param name="path">The path, the unit should traverse.</param>
        public abstract float GetMovingDuration(List<Vector3> path);

        /// <summary>
        /// Gets the duration the given unit will need to reach the target with its turrent rotation and its shooting range.
        /// </summary>
        /// <returns>The shooting duration.</returns>
        /// <param name="target">The target to it.</param>
        public abstract float GetShootingDuration(Transform target);

        /// <summary>
        /// All unit movement is stopped by this function.
        /// </summary>
        public abstract void StopMovement();

        /// <summary>
        /// Gets the preparation (rotation) duration to shoot at the given position.
        /// </summary>
        /// <returns>The prepare shooting duration.</returns>
        public abstract float GetPrepareShootingDuration(Vector3 currentPoint, Vector3 pointToLookAt, float rotation);

        /// <summary>
        /// Determines the nearest position of the vehicle on the path of the move command.
        /// </summary>
        public abstract float GetTimeFromNearestPositionOnPath(List<Vector3> path, Vector3 pos);

        /// <summary>
        /// Gets a position, located time seconds behind or ahead the actual position on the move command path.
        /// </summary>
        /// <returns>The position for movement.</returns>
        public abstract Vector3 GetPositionForMovement(List<Vector3> path, float time);

        /// <summary>
        /// Gets a value between 0f and 1f, that indicates how completed the current manoeuvre of the unit is.
        /// </summary>
        public abstract float GetMovingProgress();

        /// <summary>
        /// Fires the unit at the specified point.
        /// </summary>
        /// <param name="target">The target point for shooting, defined as vector.</param>
        /// <param name="isTargetHeadquarter">if set to <c>true</c> the target is a headquarter.</param>
        public abstract void ShootAt(Vector3 target, bool isTargetHeadquarter = false);
        #endregion Override Functions

        #region Declarations
        /// <summary>
        /// Path points per second, before the animation speed factor; see CalculateMovingDuration.
        /// </summary>
        public float speed = 0.5f;



        public float turretAngularSpeed = 180;

        /// <summary>
        /// Degrees per second used for turning the whole unit body.
        /// </summary>
        public int tankAngularSpeed = 90;

        public float shootingTime = 2f;

        /// <summary>
        /// Multiplier for durations: 2 halves rotation and move times. A zero value makes those
        /// divisions give infinity.
        /// </summary>
        private float animSpeed = 1f; 
		#endregion Declarations
		#region Set Functions
		public void SetAnimationSpeed(float s)
		{
			animSpeed = s;
		}
		#endregion Set Functions
		#region Get Functions
		/// <summary>
		/// Returns <c>true</c> if this vehicle is performing a rotation, <c>false</c> otherwise.
		/// </summary>
		public bool IsRotating
		{
			get { return isRotating; }
		}

		/// <summary>
		/// Gets an indication, if this unit is currently highlighted.
		/// </summary>
		public bool IsHighlited
		{
            // Throws when HighlightingObject is not assigned. Awake already requires it to be
            // assigned.
            get { return HighlightingObject.activeSelf; }
		}


		/// <summary>
		/// Gets the object's target point for the camera zoom.
		/// </summary>
		/// <value>The transform, describing the position of the object.</value>
		public Transform CameraTarget
		{
			get { return cameraTarget; }
		}


		/// <summary>
		/// Returns the projectile of this unit, regardless of the target type.
		/// </summary>
		/// <param name="unitType">Target type.</param>
		public override Projectile GetProjectileForUnitType (UnitType unitType)
		{
			// The target type is ignored; units always fire their single projectile.
			return Projectile;
		}

		/// <summary>
		/// This method is not used in this class.
		/// </summary>
		/// <returns>The barrel end point for target.</returns>
		/// <param name="targetPoint">Target position to look at.</param>
		/// <param name="targetType">Target type.</param>
		public override Vector3 GetBarrelEndPointForTarget (Vector3 targetPoint, UnitType targetType)
		{
			// Units return zero for both barrel points; callers get world origin, not a real
			// barrel position.
			return Vector3.zero;
		}

		/// <summary>
		/// This method is not implemented here.
		/// </summary>
		/// <param name="targetType">Target type.</param>
		public override Vector3 GetCurrentBarrelEndPoint (UnitType targetType)
		{
			return Vector3.zero;
		}

        /// <summary>
        /// Gets the idle sound.
        /// </summary>
        /// <value>The idle sound.</value>
        public AudioClipEnum IdleSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundIdle); }
        }

        /// <summary>
        /// Gets the move sound.
        /// </summary>
        /// <value>The move sound.</value>
        public AudioClipEnum MoveSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundMove); }
        }

        /// <summary>
        /// Gets the confirm sound.
        /// </summary>
        /// <value>The confirm sound.</value>
        public AudioClipEnum ConfirmSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundConfirm); }
        }

        /// <summary>
        /// Gets the selected sound.
        /// </summary>
        /// <value>The selected sound.</value>
        public AudioClipEnum SelectedSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundSelected); }
        }

        /// <summary>
        /// Only ever set to true in this class; subclasses read it and clear it.
        /// </summary>
        protected bool CanReturnToDefaultRotation { get; set; }
        #endregion GetFunctions
        #region Functions
        /// <summary>
        /// Tag the unit.
        /// </summary>
        protected override void Awake ()
		{
			base.Awake ();
			// Forces the "Unit" tag; trees use this tag to decide whether to play their destroyed
			// sound.
			this.tag = "Unit";

            // Highlight starts hidden whatever the prefab state is.
            HighlightingObject.SetActive(false);
        }

        public virtual void SetAsParked()
        {
            // Disables colliders on all children, including the root, so a parked unit no longer
            // takes hits or knocks over trees.
            Component[] colliders = gameObject.GetComponentsInChildren<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                Collider collider = colliders[ i ] as Collider;
                if (collider != null)
                {
                    collider.enabled = false;
                }
            }

			// Resets the model pose relative to its parent.
			modelObject.gameObject.transform.localPosition = Vector3.zero;
			modelObject.gameObject.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Sets this unit as highlighted, 
        /// which means a circular sprite image is enabled below this unit.
        /// </summary>
        public void Highlight()
        {
            HighlightingObject.SetActive(true);
        }

        /// <summary>
        /// Sets this unit as not highlighted.
        /// Hides the circular sprite image below this unit.
        /// </summary>
        public void Unhighlight()
        {
            HighlightingObject.SetActive(false);
        }

        /// <summary>
        /// Shows the shooting range of this unit.
        /// </summary>
        /// <param name="shooringRangeMin">The minimum shooting range, in case we have one.</param>
        /// <param name="shootingRangeMax">The shooting range size.</param>
        public void ShowShootingRange(float shooringRangeMin, float shootingRangeMax)
        {
            ShootingRangeObject.SetActive(true);
            // The ring is scaled to the diameter, twice the range. Example: a range of 5 gives a
            // scale of 10 by 10.
            ShootingRangeObject.transform.localScale = new Vector3(shootingRangeMax * 2, shootingRangeMax * 2, 1);
            ShootingRangeObject.transform.localPosition = Vector3.zero;

            if(ShootingRangeMinObject != null)
            {
				ShootingRangeMinObject.SetActive(true);
				// The minimum ring is only shown when assigned. A minimum of 0 shows it scaled to
				// nothing.
				ShootingRangeMinObject.transform.localScale = new Vector3(shooringRangeMin * 2, shooringRangeMin * 2, 1);
                ShootingRangeMinObject.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Moves the shooting range to the specified position.
        /// </summary>
        /// <param name="position">The position to move the shooting range to.</param>
        public void MoveShootingRangeTo(Vector3 position)
        {
            ShootingRangeObject.transform.position = position;

            if( ShootingRangeMinObject != null )
            {
                ShootingRangeMinObject.transform.position = position;
            }
        }

        /// <summary>
        /// Hides the shooting range of this unit.
        /// </summary>
        public void HideShootingRange()
        {
            ShootingRangeObject.SetActive(false);

            if (ShootingRangeMinObject != null)
            {
                ShootingRangeMinObject.SetActive(false);
            }
        }

        /// <summary>
        /// Resets the shooting ranges position.
        /// </summary>
        public void ResetShootingRangePosition()
        {
            ShootingRangeObject.transform.localPosition = Vector3.zero;

            if (ShootingRangeMinObject != null)
            {
                ShootingRangeMinObject.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Moves this unit along the given point list.
        /// </summary>
        /// <param name="path">List of points.</param>
        public virtual void Move(List<Vector3> path)
        {
            float duration = CalculateMovingDuration(path);
            // Moving sound crossfades to idle. The extra second of duration lets the move sound
            // last past arrival.
            AudioManager.Instance.Crossfade(this.MoveSound, IdleSound, 40f, duration + 1, 1);
        }

        /// <summary>
        /// Event handler called on the completion of a move event
        /// </summary>
        public virtual void OnMoveEnd() {}
		/// <summary>
		/// Rotates to look at a given point.
		/// </summary>
		/// <param name="pointToLookAt">Point to look at.</param>
		public virtual void RotateToLookAtPoint(Vector3 pointToLookAt)
		{
		    float duration = GetUnitRotationDuration(pointToLookAt);
		    // Rotates only around y. OnRotateComplete is called by name from iTween.
		    iTween.LookTo(gameObject, iTween.Hash("looktarget", pointToLookAt, "axis", "y", "time", duration, "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject, "oncomplete", "OnRotateComplete"));
		    // Set after the tween starts. A zero-length tween may complete before this line,
		    // leaving isRotating stuck at true.
		    isRotating = true;
		}

        /// <summary>
        /// Used as the End Event for tweenRotation
        /// </summary>
        void OnRotateComplete()
        {
            isRotating = false;
        }

        /// <summary>
        /// Calculates the time in seconds, the unit needs to rotate to the given position.
        /// </summary>
        /// <returns>Rotation duration.</returns>
        /// <param name="pointToLookAt">Point to look at.</param>
        public float GetUnitRotationDuration(Vector3 pointToLookAt)
        {
            var vehicleRotationToTarget = pointToLookAt - (Vector3)transform.position;

            var rotationAngle = Vector3.Angle(transform.forward, vehicleRotationToTarget);

            // Example: 90 degrees at 90 degrees per second with animSpeed 1 gives 1 second. A zero
            // angular speed or animSpeed divides by zero.
            float duration = rotationAngle / (tankAngularSpeed * animSpeed);
            return duration;
        }
		/// <summary>
		/// Initializes the destory animation.
		/// </summary>
		public override void DestroyAnimation()
		{
			base.DestroyAnimation ();

			// Movement and idle loops are stopped so they do not keep playing after the unit dies.
			AudioManager.Instance.Stop (this.MoveSound);
			AudioManager.Instance.Stop (this.IdleSound);

			StartCoroutine (PerformDestroy ());
		}

		private IEnumerator PerformDestroy()
		{
			if (explosionEffectPrefab) {
				UnityEngine.Object.Instantiate (explosionEffectPrefab, modelObject.transform.position, Quaternion.identity);
			}

			// Unlike the tower, no collider is disabled here, and the whole unit sinks rather than
			// a platform.
			modelObject.SetActive (false);
			
            if(ruinsObject != null)
            {
                ruinsObject.SetActive (true);
            }

			yield return new WaitForSeconds(disappearDelayAfterExplosion);

			iTween.MoveBy(gameObject, iTween.Hash("amount", new Vector3(0, -disappearHeight, 0),
									 "time", disappearTime,
									 "easetype", iTween.EaseType.easeInCubic,
									 "space", Space.World,
									 "oncompletetarget", gameObject,
									 "oncomplete", "RemoveAfterExplosion"));
		 }

		/// <summary>
		/// Removes this unit from the scene.
		/// </summary>
		private void RemoveAfterExplosion()
		{
			UnityEngine.Object.Destroy(gameObject);
		}

        /// <summary>
        /// Displays the hit effect on target.
        /// </summary>
        /// <param name="hitPoint">Position where projectile hit its target</param>
        public virtual void DisplayHitEffectOnTarget(Vector3 hitPoint)
        {

        }

        /// <summary>
        /// Gets the moving duration for the given path, using the unit's speed variable and the current animSpeed factor.
        /// </summary>
        protected float CalculateMovingDuration (List<Vector3> path) 
		{
			if (path != null && path.Count > 1) {
				// Counts path segments, not distance: 5 points at speed 0.5 and animSpeed 1 take 8
				// seconds. Empty, null or single-point paths take 0.
				var duration = (path.Count - 1) / (speed * animSpeed);
				return duration;
			}
			return 0f;
		}

		/// <summary>
		/// Allows the unit to return to its default rotation.
		/// </summary>
		public void ReturnToDefaultRotation()
		{
            CanReturnToDefaultRotation = true;
        }

        #endregion Functions
    }
}
