/*
 * Drives a ground unit's on-map visuals: it smooths a waypoint path, tweens the unit along it with
 * iTween, and snaps it to the terrain height and slope on every tween update. It also turns the
 * turret and barrel toward a target before firing. It plays hit, start, brake, rotate and park
 * triggers on an optional Animator, and scrolls the tread texture and toggles tread smoke from
 * per-frame movement. Timing queries (duration, position at a time, time at a position) smooth the
 * path with the same 12.5 setting as Move, so their answers match the motion Move actually plays.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.components.effect;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.utils;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    /// Ground unit view whose movement is tweened along a smoothed path, whose height and tilt
    /// follow the terrain, and whose turret and barrel aim independently of the hull.
    /// </summary>
    public class LandUnitView : UnitView
    {
        /// <summary>
        /// Scales how fast the tread texture scrolls for a given movement speed.
        /// </summary>
        [Header("Land Unit Properties")]
        public float treadsSpeed = 1f;
        public Transform turret;
        public Transform barrel;
        public EffectInstantiator BarrelEffectInstantiator;
        public MeshRenderer treads;

        public bool turretDoesNotRotate;
        public override Transform Turret { get { return turret; } }
        public override bool TurretDoesNotRotate { get { return turretDoesNotRotate; } }
        public ParticleSystem rightTreadSmoke;
        public ParticleSystem leftTreadSmoke;
        public override Projectile Projectile { get { return projectile; } }

        [Header("Terrain Positioning")]
        public bool hasTerrainPositioning;
        /// <summary>
        /// Blend rates, per second, for tilting the hull toward the travel direction and toward the
        /// terrain normal; they are multiplied by Time.deltaTime.
        /// </summary>
        public float forwardVectorDumping = 1f;
        public float upwardsVectorDumping = 1f;
        public Animator Animator;

        [Header("Animation")]
        public float recoilAnimationDelay = 0.3f;

        public Projectile projectile;

        private Vector3 lastFramePosition;
        /// <summary>
        /// Previous terrain-snapped position, used to work out the hull's travel direction for the
        /// tilt.
        /// </summary>
        private Vector3 lastPositionOnTerrain;
        private bool isMoving;
        private static iTween.EasingFunction easingFunction;
        private List<Vector3> currentPath;
        /// <summary>
        /// Trigger hashes are computed once per instance; the names must match trigger parameters
        /// on the Animator.
        /// </summary>
        private readonly int StartingAnimationHash = Animator.StringToHash("isStarting");
        private readonly int BreakingAnimationHash = Animator.StringToHash("isBreaking");
        private readonly int ShootingAnimationHash = Animator.StringToHash("isShooting");
        private readonly int HitAnimationHash = Animator.StringToHash("isHit");
        private readonly int RotatingAnimationHash = Animator.StringToHash("isRotating");
        private readonly int ParkingAnimationHash = Animator.StringToHash("isParking");
        /// <summary>
        /// While true, Update's return-to-rest of the turret and barrel is suspended so it does not
        /// fight the aiming coroutine.
        /// </summary>
        private bool isShooting;

        public override bool IsMoving { get { return isMoving || isRotating; } }
        public override Transform AimPoint { get { return turret; } }

        public override Vector3 GetBarrelEndPointForTarget(Vector3 targetPoint, UnitType targetType)
        {
	        // Keeps the barrel's current distance from the turret but points it at the target.
	        // Example: barrel 2 units from the turret gives a point 2 units from the turret along
	        // the line to the target.
	        Vector3 toBarrelEnd = GetCurrentBarrelEndPoint(targetType) - turret.position;
	        float barrelEndRange = Vector3.Magnitude(toBarrelEnd);

	        Vector3 toTarget = targetPoint - turret.position;
	        Vector3 dirToTarget = toTarget.normalized;
	        Vector3 barrelEndToTarget = dirToTarget * barrelEndRange;
	        Vector3 barrelEndPoint = barrelEndToTarget + turret.position;
	        return barrelEndPoint;
        }

        public override Vector3 GetCurrentBarrelEndPoint(UnitType targetType) { return barrel.position; }

        /// <summary>
        /// Previous frame position minus current, so only its length and whether it is zero are
        /// used here.
        /// </summary>
        public Vector3 Velocity { get { return lastFramePosition - transform.position; } }

        public override void SetAsParked()
        {
            base.SetAsParked();
            TriggerAnimation(ParkingAnimationHash);
        }

        public override void TakeDamage(float healthTaken)
        {
            base.TakeDamage(healthTaken);
            TriggerAnimation(HitAnimationHash);
        }

        public override void RotateToLookAtPoint(Vector3 pointToLookAt)
        {
            base.RotateToLookAtPoint(pointToLookAt);
            TriggerAnimation(RotatingAnimationHash);
        }

        /// <summary>
        /// Paths with fewer than two points take no time.
        /// </summary>
        public override float GetMovingDuration(List<Vector3> path)
        {
            if (path != null && path.Count > 1)
            {
                var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
                return CalculateMovingDuration(smoothedPath);
            }
            else
            {
                return 0f;
            }
        }

        public override void Move(List<Vector3> path)
        {
            if (path != null && path.Count > 1)
            {
                // The base move, the flags and the animations all run only for a path of at least
                // two points; shorter paths are ignored.
                base.Move(path);
                isMoving = true;
                // Resets the tilt reference so the first terrain step measures travel from the
                // start point.
                lastPositionOnTerrain = transform.position;
                var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
                var pathDuration = CalculateMovingDuration(smoothedPath);
                // This stores a copy of the smoothed path before MoveWithITween trims it, so
                // GetMovingProgress measures against the same curve that is being driven.
                currentPath = new List<Vector3>(smoothedPath);
                MoveWithITween(smoothedPath, pathDuration);
                TriggerAnimation(StartingAnimationHash);
            }
        }

        /// <summary>
        /// Mutates the given list by dropping its first point, the unit's starting point. iTween
        /// reports progress through OnUpdateMove and completion through OnMoveEnd by message on
        /// this object. orienttopath with axis y lets iTween own the yaw only.
        /// </summary>
        private void MoveWithITween(List<Vector3> path, float time)
        {
            path.RemoveAt(0);
            Hashtable param;
            // A single remaining point is a straight linear tween, since iTween's path mode needs
            // more than one point.
            if (path.Count == 1)
            {
                param = iTween.Hash("position", path[0],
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
                // Look-ahead shrinks with path length. Example: 5 remaining points gives 0.02 of
                // the path.
                var lookAhead = 0.1f / path.Count;
                param = iTween.Hash("path", path.ToArray(),
                    "time", time,
                    "oncompletetarget", gameObject,
                    "oncomplete", "OnMoveEnd",
                    "onupdate", "OnUpdateMove",
                    "orienttopath", true,
                    "axis", "y",
                    "lookahead", lookAhead,
                    "looktime", 1f,
                    "easetype", iTween.EaseType.custom,
                    "easefunction", GetEasingForPath(path)
                );
            }
            
            iTween.MoveTo(gameObject, param);
        }
        /// <summary>
        /// The returned function is a plain linear interpolation, so progress along the path is
        /// proportional to elapsed time.
        /// </summary>
        private iTween.EasingFunction GetEasingForPath(List<Vector3> path)
        {
            return delegate(float start, float end, float value)
	        {
                return Mathf.Lerp(start, end, value);
            };
        }

        public override float GetTimeFromNearestPositionOnPath(List<Vector3> path, Vector3 pos)
        {
            var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
            // Fraction of the smoothed path nearest to pos, scaled to seconds. Example: 0.25 of an
            // 8 second path gives 2 seconds.
            var normalized = iTween.PercentageOnPath(smoothedPath.ToArray(), pos);
            
            return normalized * CalculateMovingDuration(smoothedPath);
        }

        public override Vector3 GetPositionForMovement(List<Vector3> path, float time)
        {
            var smoothedPath = AnimationUtils.SmoothPath(path, 12.5f);
            // Converts seconds to a path fraction. Example: 3 seconds on a 6 second path samples
            // the point at 0.5.
            var normalizedTime = time / CalculateMovingDuration(smoothedPath);

            return iTween.PointOnPath(smoothedPath.ToArray(), normalizedTime);
        }

        public override float GetMovingProgress()
        {
            // Returns 0 when no move is in progress, because OnMoveEnd clears currentPath.
            return currentPath != null ? iTween.PercentageOnPath(currentPath.ToArray(), transform.position) : 0f;
        }

        /// <summary>
        /// Reached both from iTween's oncomplete and from StopMovement. It snaps once more to the
        /// terrain, then clears the moving state and plays the braking trigger.
        /// </summary>
        public override void OnMoveEnd()
        {
            base.OnMoveEnd();
            UpdatePositionOnTerrain();

            isMoving = false;
            currentPath = null;
            TriggerAnimation(BreakingAnimationHash);
        }

        public void OnUpdateMove()
        {
            UpdatePositionOnTerrain();
        }

        public override void StopMovement()
        {
            // Halts every iTween on this object before running the normal end logic, so a stopped
            // move leaves the same state as a finished one.
            iTween.Stop(gameObject);
            OnMoveEnd();
        }
         
        private void UpdatePositionOnTerrain()
        {
            if (!hasTerrainPositioning)
            {
                return;
            }

            // Casts from 100 units above straight down, up to 1000 units, against the Terrain
            // layer only.
            var rayStartPos = transform.position + Vector3.up * 100f;
            RaycastHit hit;

            if (!PhysicsX.Raycast(rayStartPos, Vector3.down, out hit, 1000f, LayerMask.GetMask("Terrain")))
            {
                // On a miss the height is kept and the ground is treated as flat.
                hit = new RaycastHit { point = transform.position, normal = Vector3.up };
            }

            var newPosition = transform.position;
            newPosition.y = hit.point.y;
            transform.position = newPosition;

            var difference = (newPosition - lastPositionOnTerrain).normalized;
            // Forward moves a little toward the travel direction and up toward the ground normal
            // each frame. Example: a rate of 1 at 60 fps blends about 1.7% per frame.
            var newOrientation = Quaternion.LookRotation(
                    Vector3.Lerp(transform.forward, difference, forwardVectorDumping * Time.deltaTime), 
                    Vector3.Lerp(transform.up, hit.normal, upwardsVectorDumping * Time.deltaTime)
                ).eulerAngles;
            // Only pitch and roll come from the terrain; the yaw is kept, because iTween sets the
            // heading.
            transform.rotation = Quaternion.Euler(newOrientation.x, transform.rotation.eulerAngles.y, newOrientation.z);

            lastPositionOnTerrain = newPosition;
        }

        public override float GetAimingDuration(Vector3 targetPoint, UnitType targetType)
        {
            // Aiming time is the hull's rotation time from the base view, not the turret's.
            return GetUnitRotationDuration(targetPoint);
        }

        public override float GetShootingDuration(Transform target)
        {
            return GetShootingDuration(target.position, UnitType.None);
        }

        public override float GetShootingDuration(Vector3 targetPoint, UnitType targetType)
        {
            // The same fixed shootingTime for every target.
            return shootingTime;
        }

        public override float GetPrepareShootingDuration(Vector3 currentPoint, Vector3 pointToLookAt, float rotation)
        {
            var delta = pointToLookAt - currentPoint;
            // rotation is a yaw in degrees, turned into a facing vector. Example: facing 0°,
            // target 90° to the side, and a turret speed of 180°/s gives 0.5 seconds. The angle
            // uses the full 3D offset, so target height also counts.
            var unitVector = Quaternion.AngleAxis(rotation, Vector3.up) * Vector3.forward;

            var angle = Vector3.Angle(unitVector, delta);
            var duration = angle / turretAngularSpeed;
            return duration;
        }

        /// <summary>
        /// Both overloads run the same coroutine; the headquarter flag and the target type do not
        /// change it.
        /// </summary>
        public override void ShootAt(Vector3 target, bool isTargetHeadquarter = false)
        {
            StartCoroutine(PlayShootingAnimation(target));
        }

        public override void ShootAt(Vector3 targetPoint, UnitType targetType)
        {
            StartCoroutine(PlayShootingAnimation(targetPoint));
        }
        
        private IEnumerator PlayShootingAnimation(Vector3 target)
        {
            // If the turret does not rotate, the shot fires at once with no aiming phase.
            isShooting = true;

            if (!TurretDoesNotRotate)
            {
                // Rotate turret
                var targetPos = target;
                var turretPos = turret.position;
                var turretUp = turret.up;

                // Projects the target onto the plane through the turret that is normal to its up
                // axis, so the turret only yaws.
                float distanceToTarget = Vector3.Dot(turretUp, (targetPos - turretPos));
                Vector3 targetPoint = targetPos - (turretUp * distanceToTarget);
                Quaternion targetTurretRotation = Quaternion.LookRotation(targetPoint - turretPos);

                // Turns at turretAngularSpeed once per frame until within half a degree.
                while (Quaternion.Angle(turret.rotation, targetTurretRotation) > 0.5f)
                {
                    turret.rotation = Quaternion.RotateTowards(turret.rotation, targetTurretRotation, turretAngularSpeed * Time.deltaTime);
                    yield return new WaitForEndOfFrame();
                }

                // Rotate barrel
                if (barrel != null)
                { 
                    distanceToTarget = Vector3.Dot(turretUp, targetPos - turretPos);
                    targetPoint = targetPos - (turretUp * distanceToTarget);
                    // Local aim direction: y is the target's height above the turret plane and z
                    // the horizontal distance, so the barrel only pitches. It uses the turret up
                    // axis captured before the turret turned.
                    Vector3 gunDirection = new Vector3(0, distanceToTarget, (targetPoint - turretPos).magnitude);
                    Quaternion targetBarrelRotation = Quaternion.LookRotation(gunDirection);

                    while (Quaternion.Angle(barrel.localRotation, targetBarrelRotation) > 0.5f)
                    {
                        barrel.localRotation = Quaternion.RotateTowards(barrel.localRotation, targetBarrelRotation, turretAngularSpeed * Time.deltaTime);
                        yield return new WaitForEndOfFrame();
                    }
                }
            }

            BarrelEffectInstantiator.Instantiate();
            AudioManager.Instance.Play(ShootSound);

            yield return new WaitForSeconds(recoilAnimationDelay);

            // Trigger animation
            TriggerAnimation(ShootingAnimationHash);

            // isShooting stays set until the whole shooting time has passed after the trigger.
            yield return new WaitForSeconds(shootingTime);

            isShooting = false;
        }

        private void TriggerAnimation(int hash)
        {
            // A missing or uninitialized Animator silently skips the trigger.
            if (Animator != null && Animator.isInitialized)
            {
                Animator.SetTrigger(hash);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            if (treads != null)
            {
                //Instantiate the material so it doesn't reflect the other units using the same asset
                treads.material = new Material(treads.material);
            }
        }

        protected override void Start()
        {
            base.Start();
            // Seeds both references from the spawn point, so the first Velocity is zero and the
            // first terrain step has a base.
            lastFramePosition = transform.position;
            lastPositionOnTerrain = lastFramePosition;
            UpdatePositionOnTerrain();
        }

        public void Update()
        {
            if (isMoving || isRotating)
            {
                // While the hull moves or rotates, the turret and barrel ease back to their rest
                // pose unless a shot is aiming.
                if (!TurretDoesNotRotate)
                {
                    UpdateTurretPosition();
                    UpdateBarrelPosition();
                }
            }

            UpdateTreadsMaterial();
            UpdateTreadsSmoke();

            // Must be last, so the next frame's Velocity measures movement since this Update.
            lastFramePosition = transform.position;
        }

        private void UpdateTurretPosition()
        {
            if (!isShooting && turret != null)
            {
                // Rest pose is local identity, so the turret realigns with the hull.
                turret.localRotation = Quaternion.RotateTowards(turret.localRotation, Quaternion.identity, turretAngularSpeed * Time.deltaTime);
            }
        }

        private void UpdateBarrelPosition()
        {
            if (!isShooting && barrel != null)
            {
                barrel.localRotation = Quaternion.RotateTowards(barrel.localRotation, Quaternion.identity, turretAngularSpeed * Time.deltaTime);
            }
        }

        private void UpdateTreadsMaterial()
        {
            if (treads != null)
            {
                // Offset decreases with speed and wraps to 1 below zero. Example: 0.02 minus a
                // 0.05 step gives -0.03, which becomes 1.
                float x = treads.material.mainTextureOffset.x - Velocity.magnitude * Time.deltaTime * treadsSpeed;
		        treads.material.mainTextureOffset = new Vector2(Mathf.Clamp01(x < 0 ? 1 : x), 0);
            }
        }

        private void UpdateTreadsSmoke()
        {
            UpdateTreadsSmoke(rightTreadSmoke);
            UpdateTreadsSmoke(leftTreadSmoke);
        }

        private void UpdateTreadsSmoke(ParticleSystem smoke)
        {
            // Stops and starts the emitter and its children only on a change of moving state, so a
            // playing system is not restarted every frame.
            if (smoke.isPlaying && Velocity == Vector3.zero)
            {
                smoke.Stop(true);
            }
            if (smoke.isStopped && Velocity != Vector3.zero)
            {
                smoke.Play(true);
            }
        }

        public override void DisplayHitEffectOnTarget(Vector3 hitPoint)
        {
            // The effect is placed at the hit point and aligned with the turret's facing; the
            // rotation is skipped when the instance is not a GameObject.
            GameObject hitEffect = Instantiate(enemyHitEffect, hitPoint, Quaternion.identity) as GameObject;

            if (hitEffect != null)
            {
                hitEffect.transform.rotation = turret.rotation;
            }
        }
    }
}
