/*
 * Drives an air unit's view: flight along a smoothed path through iTween, a turret that turns
 * toward targets and back to rest, and animator triggers for start, brake, shoot, hit and park.
 * Every path method smooths its input with the same factor of 12.5, so durations, positions and
 * progress line up with the curve Move actually flies. Move stores that curve in currentPath.
 * OnMoveEnd clears it along with isMoving, and is reached either from the tween's completion or
 * from StopMovement. ShootAt records whether the target is a headquarters and starts a coroutine
 * whose isShooting flag keeps Update from pulling the turret back to rest mid-shot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.components.effect;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class AirUnitView : UnitView 
    {
        /// <summary>
        /// Trigger names are hashed once per instance, so TriggerAnimation hands the Animator ints
        /// instead of strings.
        /// </summary>
        private readonly int StartingAnimationHash = Animator.StringToHash("isStarting");
        private readonly int BreakingAnimationHash = Animator.StringToHash("isBreaking");
        private readonly int ShootingAnimationHash = Animator.StringToHash("isShooting");
        private readonly int HitAnimationHash = Animator.StringToHash("isHit");
        private readonly int ParkingAnimationHash = Animator.StringToHash("isParking");

        /// <summary>
        /// Set by ShootAt and read later by DisplayHitEffectOnTarget to lift the hit effect.
        /// </summary>
        private bool isTargetHeadquarter;


        [Header("Unit Properties")]
        public Transform turret;
        public override Transform Turret => turret;
        public bool turretDoesNotRotate;
        public override bool TurretDoesNotRotate => turretDoesNotRotate;
        public EffectInstantiator BarrelEffectInstantiator;
		public Animator Animator;
        public override Projectile Projectile => null; // Air unit use big effect on target instead of bullet

        /// <summary>
        /// Ignores target and type; every shot lasts shootingTime.
        /// </summary>
        public override float GetShootingDuration(Vector3 targetPoint, UnitType targetType)
        {
            return shootingTime;
        }

        public override void ShootAt(Vector3 targetPoint, UnitType targetType)
        {
            ShootAt(targetPoint);
        }

        private bool isMoving;
        /// <summary>
        /// Counts the inherited turret rotation flag as movement as well as flight.
        /// </summary>
        public override bool IsMoving => isMoving || isRotating;
        public override Transform AimPoint
        {
            get { return turret; }
        }


        public override void SetAsParked()
        {
            base.SetAsParked();
            TriggerAnimation(ParkingAnimationHash);

            if (Animator != null)
            {
                // Slows every parked animation to a tenth of normal speed.
                Animator.speed = 0.1f;
            }
        }

        public override void TakeDamage(float healthTaken)
        {
            base.TakeDamage(healthTaken);
            TriggerAnimation(HitAnimationHash);
        }

        /// <summary>
        /// Returns 0 for a null path or one with fewer than two points, the same cases in which
        /// Move does nothing.
        /// </summary>
        public override float GetMovingDuration(List<Vector3> path)
        {
            if (path != null)
                if (path.Count > 1)
                {
                    var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
                    return CalculateMovingDuration(smoothedPath);
                }
            return 0f;
        }

        public override void Move(List<Vector3> path)
        {
            if (path != null)
            {
                if (path.Count > 1)
                {
                    base.Move(path);
                    isMoving = true;
                    var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
                    var moveDuration = CalculateMovingDuration(smoothedPath);
                    // A copy of the smoothed path is kept before MoveWithITween trims it, so
                    // GetMovingProgress measures against the same curve that is being flown.
                    currentPath = new List<Vector3>(smoothedPath);
                    MoveWithITween(smoothedPath, moveDuration);

                    TriggerAnimation(StartingAnimationHash);
                }
            }
        }

        /// <summary>
        /// Removes the first point, the start the object flies from, then tweens linearly through
        /// the rest, changing the caller's list. With one point left it uses a plain position
        /// tween, otherwise a path tween.
        /// </summary>
        void MoveWithITween(List<Vector3> path, float time)
        {
            path.RemoveAt(0);
            Hashtable moveParams;

            if (path.Count == 1)
            {
                moveParams = iTween.Hash(
                    "position", path[0],
                    "time", time,
                    "oncompletetarget", gameObject,
                    "oncomplete", "OnMoveEnd",
                    "onupdate", "OnUpdateMove",
                    "orienttopath", true,
                    "axis", "y",
                    "easetype", iTween.EaseType.linear
                );
            }
            else
            {
                // Look-ahead shrinks as the path grows: five remaining points give 0.1 / 5 = 0.02
                // of the path.
                var lookAhead = 0.1f / path.Count;
                moveParams = iTween.Hash(
                    "path", path.ToArray(),
                    "time", time,
                    "oncompletetarget", gameObject,
                    "oncomplete", "OnMoveEnd",
                    "onupdate", "OnUpdateMove",
                    "orienttopath", true,
                    "axis", "y",
                    "lookahead", lookAhead,
                    "looktime", 1f,
                    "easetype", iTween.EaseType.linear
                );
            }

            iTween.MoveTo(gameObject, moveParams); 
        }

        /// <summary>
        /// Clearing currentPath makes GetMovingProgress return 0 until the next Move.
        /// </summary>
        public override void OnMoveEnd()
        {
            base.OnMoveEnd();
            isMoving = false;
            currentPath = null;
            TriggerAnimation(BreakingAnimationHash);
        }

        public override void StopMovement()
        {
            // Halts the tween first, then runs the same end handling as a finished flight,
            // including the braking trigger.
            iTween.Stop(gameObject);
            OnMoveEnd();
        }


        private List<Vector3> currentPath;

        public override float GetShootingDuration(Transform target)
        {
            return shootingTime;
        }

        /// <summary>
        /// Time for the turret to turn from the given yaw to face the point: the angle between the
        /// yawed forward vector and the direction, divided by turretAngularSpeed. For yaw 0 and a
        /// target straight to the right the angle is 90, so at 180 degrees per second the result is
        /// 0.5. The direction keeps its height difference, so a target above or below adds to the
        /// angle.
        /// </summary>
        public override float GetPrepareShootingDuration(Vector3 currentPoint, Vector3 pointToLookAt, float rotation)
        {
            
            
            Vector3 vecturretPointToLookAt = pointToLookAt - currentPoint;

            var testrotation = Quaternion.AngleAxis(rotation, Vector3.up);
            Vector3 vectorturretForward = testrotation * Vector3.forward;

            float turretangle = Vector3.Angle(vectorturretForward, vecturretPointToLookAt);
            float turretduration = turretangle / turretAngularSpeed;

            return turretduration;
        }

        /// <summary>
        /// Maps a world point to the time the flight would reach it: the path fraction nearest the
        /// point times the whole duration, so 0.25 of an 8 second flight gives 2.
        /// </summary>
        public override float GetTimeFromNearestPositionOnPath(List<Vector3> path, Vector3 pos)
        {
            var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
            var percentage = iTween.PercentageOnPath(smoothedPath.ToArray(), pos);
            return percentage * CalculateMovingDuration(smoothedPath);
        }

        /// <summary>
        /// Inverse of GetTimeFromNearestPositionOnPath: time over total duration gives the
        /// fraction, for example 2 of 8 seconds is 0.25, and iTween returns the point at that
        /// fraction.
        /// </summary>
        public override Vector3 GetPositionForMovement(List<Vector3> path, float time)
        {
            var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
            var percentage = time / CalculateMovingDuration(smoothedPath);
            var position = iTween.PointOnPath(smoothedPath.ToArray(), percentage);
            return position;
        }

        public override float GetMovingProgress()
        {
            var pos = transform.position;
            // The position is dropped to height 0 before it is matched against the stored curve.
            pos.y = 0;
            return currentPath != null ? iTween.PercentageOnPath(currentPath.ToArray(), pos) : 0;
        }

        /* shooting */
        public override void ShootAt(Vector3 target, bool isHeadquarter = false)
        {
            this.isTargetHeadquarter = isHeadquarter;
            // Update reads this flag, so the turret stays aimed after the shot instead of drifting
            // back to rest.
            CanReturnToDefaultRotation = false;
            StartCoroutine(PlayShootingAnimation(target));
        }

        private bool isShooting;

        IEnumerator PlayShootingAnimation(Vector3 target)
        {
            isShooting = true;
            // rotate the turret towards the target
            Quaternion targetRotation = Quaternion.LookRotation(target - turret.position, Vector3.up);
            // Turns the turret in world space by at most turretAngularSpeed times the frame time
            // each frame, until it is within half a degree of the target direction.
            while (Quaternion.Angle(turret.rotation, targetRotation) > 0.5f)
            {
                turret.rotation = Quaternion.RotateTowards(turret.rotation, targetRotation, turretAngularSpeed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            if (BarrelEffectInstantiator != null)
                BarrelEffectInstantiator.InstantiateBurst();
            
            AudioManager.Instance.Play(this.ShootSound);
            TriggerAnimation(ShootingAnimationHash);
            // isShooting stays true for shootingTime after the trigger, which keeps Update off the
            // turret for the whole shot.
            yield return new WaitForSeconds(shootingTime);
            isShooting = false;
        }

        public void Update()
        {
            if (CanReturnToDefaultRotation && !isShooting) // this turret rotates back to default always on update
            { 
                UpdateTurretPosition();
            }

        }

        /* Turret should return to default position */
        private void UpdateTurretPosition()
        {
            if (turret == null)
            {
                return;
            }

            if (turret.localRotation == Quaternion.identity)
            {
                return;
            }

            // Steps the local rotation toward identity at the same angular speed used for aiming.
            turret.localRotation = Quaternion.RotateTowards(turret.localRotation, Quaternion.identity, turretAngularSpeed * Time.deltaTime);
        }


        private void TriggerAnimation(int hash)
        {
            // The trigger is skipped silently when there is no Animator or it is not yet
            // initialized.
            if (this.Animator != null && this.Animator.isInitialized)
                this.Animator.SetTrigger(hash);
        }

        // enemy hit effect should be oriented like the turret of the unit (hit by unit missile, cluster missile)
        public override void DisplayHitEffectOnTarget(Vector3 hitPoint)
        {
            var go = Instantiate(enemyHitEffect, hitPoint, Quaternion.identity) as GameObject;
            if (go != null)
            {
                go.transform.rotation = turret.rotation;
                // Hit effects on a headquarters are raised 10 units above the hit point.
                if (isTargetHeadquarter)
                {
                    var pos = go.transform.position;
                    pos.y += 10;
                    go.transform.position = pos;
                }
            }
        }

    }
}
