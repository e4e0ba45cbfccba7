/*
 * Turns an air strike action into a timed map animation. The constructor asks the rocket prefab
 * how long the rocket needs to reach the point and adds the prefab's explosion hit delay, so
 * Duration is known before the animation is scheduled. Play then spawns the rocket at the point
 * and hands it the fall time. The time scale, update and stop members are empty, so the spawned
 * rocket runs on its own.
 */
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// The air strike support tool: a rocket falls on the chosen point and explodes. The animation
    /// lasts until the explosion hits.
    /// </summary>
    public class AirStrikeAttackAnimation : IActionAnimation
    {
        private readonly Vector3 position;
        private readonly AirStrikeRocket rocketPrefab;
        private readonly float flyingDuration;

        public AirStrikeAttackAnimation(Vector3 position, AirStrikeRocket rocketPrefab)
        {
            this.position = position;
            this.rocketPrefab = rocketPrefab;
            // With no prefab, flyingDuration and Duration stay 0, so the animation takes no time
            // and Play spawns nothing.
            if (rocketPrefab != null)
            {
                flyingDuration = rocketPrefab.GetFlyingDuration(position);
                Duration = flyingDuration + rocketPrefab.GetExplosionHitDelay();
            }
        }

        public float PrepareDuration
        {
            get { return 0f; }
        }

        public float Duration { get; private set; }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            if (rocketPrefab == null)
            {
                return;
            }

            AirStrikeRocket rocket = Object.Instantiate(rocketPrefab, position, Quaternion.identity);
            // A flying duration of 0 is raised to 0.01 before it reaches Init, while 1.5 stays
            // 1.5.
            rocket.Init(position, Mathf.Max(flyingDuration, 0.01f));
        }

        public void SetTimeScale(float scale)
        {
        }

        public void Update(float deltaTime)
        {
        }

        public void Stop()
        {
        }
    }
}
