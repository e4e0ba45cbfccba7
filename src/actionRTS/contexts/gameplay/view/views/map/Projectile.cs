/*
 * Flies a projectile to a target over a fixed time along an arc, then spawns an explosion and
 * destroys itself. A caller can first get a time from GetFlyingDuration, which is distance divided
 * by Speed. Init then stores the target and duration and recomputes Speed so that the straight
 * path fits into that time. Each Update advances the timer and moves a ground-path point with
 * MoveTowards. It adds the HeightCurve offset for the current fraction of the flight. When the
 * timer reaches the duration, OnFlightTimeEnd stops the flying sound, spawns the explosion and
 * destroys the object, later if particle trails must fade.
 */
using com.elroria.actionRTS.attributes;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.audio.util;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    /// @ingroup Gameplay_Weapon
    /// @brief Calculates the flying duration to target, the animation how the projectile travels and what should happen when the target is reached
    ///
    /// ![projectile](images/util/animation/Projectile.png) \n\n
    /// \n
    /// A Projectile travels to a target over time, then explodes. The flying duration is calculated with distance divided by speed.
    /// Its used for indirect hits of weapons. \n
    /// 
    /// ![projectile](images/util/animation/ProjectileFireAndForget.png) \n\n
    /// \n
    /// A fire and forget projectile like the anti tank shoots a projectile to a position. 
    public abstract class Projectile : MonoBehaviour
    {
        [Header("Visuals")]
        public GameObject ProjectileObject;
        public ParticleSystem ProjectileBoosterFlame;
        public ParticleSystem ProjectileSmokeTrail;
        public GameObject ExplosionEffect;

        [Header("Movement parameters")]
        [Tooltip("Given in m/s")]
        public float Speed = 25f;
        public float MinDistanceToTarget = 1f;
        public bool AlwaysSeekCenter = true;
        public AnimationCurve HeightCurve;

        [Header("Sounds")]
        [AudioClipEnum]
        public string SoundExplosion = "SFX_Combat_AntiTankGunBulletImpact";
        [AudioClipEnum]
        public string SoundFlying = "None";
        
        /// The projectile will move towards the new target
        protected Vector3 target;
        /// <summary>
        /// Flight time in seconds. It is the divisor for both the derived Speed and the normalized
        /// animation time.
        /// </summary>
        protected float duration;
        protected bool isAnimating;
        /// <summary>
        /// Point on the straight path to the target, without the height offset. Despite the name,
        /// it keeps its y value. It is seeded from the transform in Start.
        /// </summary>
        protected Vector3 previousPosition2d;

        protected float currentFlyingTime = 0f;

        public AudioClipEnum ExplosionSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundExplosion); }
        }

        public AudioClipEnum FlyingSound
        {
            get { return AudioUtil.GetAudioClipEnum(SoundFlying); }
        }
        
        /// @brief The projectile will move towards the new target.
        public virtual void Init(Vector3 target, float duration)
        {
            this.target = target;
            this.duration = duration;

            isAnimating = true;
            currentFlyingTime = 0f;

            // Speed is overwritten here, so the inspector value only matters for GetFlyingDuration
            // calls made before Init. For example, 50 m in 2 s gives Speed 25.
            CalculateSpeedForDuration();

            AudioManager.Instance.Play(FlyingSound);
        }
        
        /// @returns the duration in seconds

        public virtual float GetFlyingDuration(Vector3 startPoint, Vector3 endPoint)
        {
            float distance = CalculateDistanceToTarget(startPoint, endPoint);
            // For example, a distance of 50 at Speed 25 gives 2 seconds.
            return distance / Speed;
        }

        protected virtual float CalculateDistanceToTarget(Vector3 startPoint, Vector3 endPoint)
        {
            float distance = Vector3.Distance(startPoint, endPoint);
            return distance;
        }

        protected virtual void Start()
        {
            previousPosition2d = transform.position;
        }

        protected virtual void CalculateSpeedForDuration()
        {
            float distance = CalculateDistanceToTarget(transform.position, target);
            Speed = distance / duration;
        }

        protected virtual void Update()
        {
            if (isAnimating)
            {
                currentFlyingTime += Time.deltaTime;

                // Destroy is deferred to the end of the frame, so the movement below still runs
                // once more on this final frame.
                if (currentFlyingTime >= duration)
                {
                    isAnimating = false;
                    OnFlightTimeEnd();
                }

                // Normalized flight progress, from 0 at launch to 1 at arrival. On the last frame
                // it can slightly exceed 1.
                float animTime = currentFlyingTime / duration;

                // MoveTowards never overshoots, so the path point stops exactly at the target.
                Vector3 newPosition2D = Vector3.MoveTowards(
                    previousPosition2d,
                    target,
                    Speed * Time.deltaTime
                );
                previousPosition2d = newPosition2D;

                // The curve maps normalized time to a vertical offset above the straight path. A
                // curve that is 0 at both ends gives an arc that starts and lands on the path.
                float heightDiff = HeightCurve.Evaluate(animTime);
                float wantedPosHeight = newPosition2D.y + heightDiff;

                Vector3 wantedPos = new Vector3(
                    newPosition2D.x,
                    wantedPosHeight,
                    newPosition2D.z
                );

                // LookAt runs before the move, so the projectile faces from its previous position
                // toward the new one, which is its travel direction.
                transform.LookAt(wantedPos);
                transform.position = wantedPos;
            }
        }

        protected void OnFlightTimeEnd()
        {
            AudioManager.Instance.Stop(FlyingSound);
            if (ExplosionEffect != null)
            {
                GameObject explosion = Instantiate(ExplosionEffect, target, Quaternion.identity) as GameObject;
                if (explosion != null)
                {
                    // The explosion is reparented to the projectile's parent with its world
                    // position kept, so it outlives the projectile being destroyed.
                    explosion.transform.SetParent(transform.parent, true);
                    AudioManager.Instance.Play(ExplosionSound);
                }
            }

            // With trails, only the visible body is hidden and emission is stopped. Destruction
            // waits so that particles already emitted can fade out.
            if (ProjectileSmokeTrail != null || ProjectileBoosterFlame != null)
            {
                ProjectileObject.SetActive(false);

                float wantedDestroyDelay = 0;

                if (ProjectileBoosterFlame != null && ProjectileBoosterFlame.isPlaying)
                {
                    ParticleSystem.EmissionModule emissionModule = ProjectileBoosterFlame.emission;
                    emissionModule.enabled = false;
                    // The delay is the longest main duration of the playing systems. A booster at
                    // 1.5 s and smoke at 3 s give a delay of 3 s.
                    wantedDestroyDelay = Mathf.Max(wantedDestroyDelay, ProjectileBoosterFlame.duration);
                }

                if (ProjectileSmokeTrail != null && ProjectileSmokeTrail.isPlaying)
                {
                    ParticleSystem.EmissionModule emissionModule = ProjectileSmokeTrail.emission;
                    emissionModule.enabled = false;
                    wantedDestroyDelay = Mathf.Max(wantedDestroyDelay, ProjectileSmokeTrail.duration);
                }
                
                Destroy(gameObject, wantedDestroyDelay);
            }
            else
            {
                Destroy(gameObject);
            }
            
        }
    }
}
