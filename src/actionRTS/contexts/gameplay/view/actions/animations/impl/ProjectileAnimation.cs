/*
 * Turns a weapon firing a projectile into a timed animation. The constructor fixes the launch
 * point and the unscaled flight time up front. Play instantiates a copy of the template at that
 * point and sends it to TargetPoint with the scaled Duration as read at that moment. Air strike
 * rockets are a special case that start at the target point with their own fall time. SetTimeScale
 * has to be called before Play to affect the flight, because Play reads Duration only once.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// A projectile flying from the weapon's barrel to a point at the target; it lands when the
    /// animation ends.
    /// </summary>
    public class ProjectileAnimation : IActionAnimation
    {
        private readonly Projectile template;
        private readonly Vector3 startPoint;
        private readonly float flyingDuration;

        private float timeScale = 1f;
        private Projectile instance;

        public ProjectileAnimation(Projectile template, IWeaponView weapon, Vector3 targetPoint, GameObject target, UnitType targetType)
        {
            this.template = template;
            EnemyView = weapon;
            TargetPoint = targetPoint;
            Target = target;
            TargetType = targetType;

            // An air strike rocket starts at the target point and works out its fall time from the
            // target alone. Every other projectile starts at the weapon's barrel end.
            AirStrikeRocket rocket = template as AirStrikeRocket;
            if (rocket != null)
            {
                startPoint = targetPoint;
                flyingDuration = rocket.GetFlyingDuration(targetPoint);
            }
            else
            {
                // Without a weapon the projectile starts at the target point, and without a
                // template the flight time is 0.
                startPoint = weapon != null ? weapon.GetBarrelEndPointForTarget(targetPoint, targetType) : targetPoint;
                flyingDuration = template != null ? template.GetFlyingDuration(startPoint, targetPoint) : 0f;
            }
        }

        /// <summary>
        /// The weapon that fires the projectile.
        /// </summary>
        public IWeaponView EnemyView { get; private set; }

        public Vector3 TargetPoint { get; private set; }

        public GameObject Target { get; private set; }

        public UnitType TargetType { get; private set; }

        public float PrepareDuration
        {
            get { return 0f; }
        }

        public float Duration
        {
            // The scale is applied when the value is read, so a 2 s flight with scale 0.5 reports
            // 1 s.
            get { return flyingDuration * timeScale; }
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            if (template == null)
            {
                return;
            }

            instance = Object.Instantiate(template, startPoint, Quaternion.identity);
            // Duration is raised to at least 0.01 before Init, so a 0 flight time still passes
            // 0.01.
            instance.Init(TargetPoint, Mathf.Max(Duration, 0.01f));
        }

        public void SetTimeScale(float scale)
        {
            timeScale = scale;
        }

        public void Update(float deltaTime)
        {
        }

        public void Stop()
        {
            // Only drops the reference to the spawned projectile; nothing is called on it.
            instance = null;
        }
    }
}
