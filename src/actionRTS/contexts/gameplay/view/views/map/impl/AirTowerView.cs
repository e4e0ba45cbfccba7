/*
 * Drives a tower that turns toward a target, fires a burst effect with sound, plays a hit
 * animation when damaged and collapses when destroyed. AimAt stores the target and starts a
 * coroutine that yaws the turret and pitches the barrel over the given duration; ShootAt then
 * triggers the shot effects without spawning a projectile. DestroyAnimation hides the model, shows
 * ruins and decal, sinks the platform with iTween and destroys the object through a named
 * completion callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.components.effect;
using com.elroria.actionRTS.audio;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
	/// <summary>
	/// Script for the tower in the Air Field level
	/// </summary>
	public class AirTowerView : WeaponView, IDestructibleView, IEnemyWeaponView
	{
		#region Inspector config parameters

		[Header("General Config")]

		public Transform turret;

		public float angularSpeed = 45f;

		public Transform barrel;

		public Transform barrelEndPoint;

		public EffectInstantiator BarrelEffectInstantiator;

		public GameObject explosionEffectPrefab;
		public GameObject unitHitEffect;

		// parts
		public GameObject modelObject;

		public GameObject platformObject;

		public GameObject ruinsObject;

		public GameObject decalObject;

		// animators
		public Animator animator;

		private readonly int HitAnimationHash = Animator.StringToHash ("isHit");
		private readonly int ShootingAnimationHash = Animator.StringToHash ("isShooting");

		#endregion

		/// <summary>
		/// Read by the aiming coroutine every frame; once the target is destroyed or cleared, the
		/// rotation loop stops.
		/// </summary>
		private Transform target;

		public float shotEffectDuration = 0.5f;

		/// <summary>
		/// Set in the inspector on the boss tower of a level.
		/// </summary>
		public bool isBossTower;

		public bool IsBossTower
		{
			get { return isBossTower; }
		}

		public const float disappearHeight = 10f;

		public override Transform AimPoint
		{
			get{ return this.turret; }
		}

		public Transform Turret
		{
			get{ return this.turret; }
		}

		public Projectile Projectile
		{
			get{ return null; }
		}

		protected override void Awake ()
		{
			base.Awake ();
			// Set after base.Awake; Unity throws if the tag Tower is not defined in the project's
			// tag list.
			base.tag = "Tower";
		}

		// interface methods

		public override float GetShootingDuration(Vector3 targetPoint, UnitType targetType)
		{
			return 0.2f;
		}

		public float GetAimingDuration (Vector3 targetPoint, UnitType targetType)
		{
			// Angle between the turret's facing and the target direction, 0 to 180 degrees,
			// divided by angularSpeed: 90 degrees at 45 per second gives 2 seconds.
			var turretDirection = targetPoint - turret.position;
			var angleBetween = Vector3.Angle (turret.forward, turretDirection);
			var animationTime = angleBetween / angularSpeed;
			return animationTime;
		}

		public override void ShootAt (Vector3 targetPoint, UnitType targetType)
		{
			DoShootAt (targetType);
		}

		// methods

		private void DoShootAt(UnitType targetType)
		{
			StartCoroutine (PlayShootingAnimation ());
		}
		
		public void AimAt (Transform target, UnitType targetType, float totalDuration, float prepareDuration)
		{
		    this.target = target;
			StartCoroutine (RotateToTargetAnimation (prepareDuration, totalDuration));
		}

		public Projectile GetProjectileForUnitType (UnitType targetType)
		{
			return null;
		}

		public Vector3 GetBarrelEndPointForTarget(Vector3 targetPoint, UnitType targetType)
		{
			// Keeps the barrel length but points it at the target: with a 2-unit barrel and a
			// target straight along +x, the result is the turret position plus (2, 0, 0).
			var originalDirection = barrelEndPoint.position - turret.position;
			var distance = Vector3.Magnitude (originalDirection);
			var pointDirection = targetPoint - turret.position;
			var pointDirectionNormalized = pointDirection.normalized;
			var directionForPoint = pointDirectionNormalized * distance;
			var endPoint = directionForPoint + turret.position;
			return endPoint;
		}

		public Vector3 GetCurrentBarrelEndPoint(UnitType targetType)
		{
			return barrelEndPoint.position;
		}
		
		public override void DestroyAnimation ()
		{
			base.DestroyAnimation ();
			StartCoroutine (PerformDestroy ());
		}

		IEnumerator PlayShootingAnimation()
		{
            TriggerAnimation (ShootingAnimationHash);
			BarrelEffectInstantiator.InstantiateBurst ();
			AudioManager.Instance.Play(ShootSound);

			yield return new WaitForSeconds (shotEffectDuration);
		}
		
		private IEnumerator RotateToTargetAnimation(float prepareDuration, float totalDuration)
	    {
			var elapsed = 0f;
			while (elapsed < totalDuration)
			{
				if (target == null)
					break;

				elapsed += Time.deltaTime;

			    // Height of the target along the turret's up axis; subtracting it projects the
			    // target onto the turret's plane, so the turret itself only yaws.
			    var distanceToTarget = Vector3.Dot(turret.up, target.position - turret.position);
			    var targetPoint = target.position - turret.up * distanceToTarget;

			    var wantedTurretRotation = Quaternion.LookRotation(targetPoint - turret.position, turret.up);
				// The factor grows with elapsed time and Slerp clamps it at 1, so the final frame
				// lands exactly on the wanted rotation; at 1 s total and 0.25 s elapsed a quarter
				// of the remaining angle is covered.
				turret.rotation = Quaternion.Slerp(turret.rotation, wantedTurretRotation, elapsed / totalDuration);

			    // Target height as y and flat distance as z, so the barrel pitches up or down
			    // toward the target.
			    var wantedBarrelDirection = new Vector3(0, distanceToTarget, (targetPoint - transform.position).magnitude);
			    var wanterBarrelRotation = Quaternion.LookRotation(wantedBarrelDirection);
				barrel.localRotation = Quaternion.Slerp(barrel.localRotation, wanterBarrelRotation, elapsed / totalDuration);

				yield return null;
			};
        }


		IEnumerator PerformDestroy()
		{
			if (explosionEffectPrefab)
			{
                Instantiate(explosionEffectPrefab, modelObject.transform.position, Quaternion.identity);
			}
			modelObject.SetActive (false);

			if (ruinsObject != null)
			{
				ruinsObject.SetActive(true);
			}

			if (decalObject != null)
			{
				decalObject.SetActive(true);
			}

			yield return new WaitForSeconds (disappearDelayAfterExplosion);

			float amount = -disappearHeight;

			// Sinks the platform by disappearHeight in world space with cubic ease-in; when done,
			// iTween calls RemoveAfterExplosion on this object by its name string, so renaming
			// that method breaks removal.
			iTween.MoveBy (platformObject, iTween.Hash (
				"amount", new Vector3(0f, amount, 0f),
				"time", disappearTime,
				"easetype", iTween.EaseType.easeInCubic,
				"space", Space.World,
				"oncompletetarget", gameObject,
				"oncomplete", "RemoveAfterExplosion"
			));
		}

		public void RemoveAfterExplosion()
		{
			if (decalObject != null)
			{
				// The decal moves to the tower's parent so it survives the Destroy of the tower
				// below.
				decalObject.transform.parent = gameObject.transform.parent;
			}
			
			Destroy(gameObject);
		}

		public void SetInitialTurretRotation(float angle) 
		{
			if (turret == null) {
				return;
			}

			// Rotates relative to the current pose by angle minus 90 around local Y: angle 90
			// leaves the turret unchanged, angle 180 turns it 90 degrees.
			turret.Rotate( 0, angle - 90, 0 );
		}

		public override void TakeDamage (float healthTaken)
		{
			base.TakeDamage (healthTaken);

			TriggerAnimation(HitAnimationHash);
		}

		private void TriggerAnimation(int hash)
		{
			if (animator != null)
			{
				animator.SetTrigger (hash);
			}
		}

		public void DisplayHitEffectOnTarget(IDestructibleView targetView)
		{
			if (unitHitEffect != null)
			{
				GameObject obj = Instantiate(unitHitEffect, targetView.AimPoint.position, Quaternion.identity) as GameObject;
				obj.transform.SetParent(targetView.Object.transform);
			}
		}
	}
}
