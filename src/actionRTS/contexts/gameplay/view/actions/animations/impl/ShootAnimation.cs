/*
 * Times a single weapon shot as a small state machine driven by Update. Play resets the clock.
 * Update adds up frame time, fires the weapon once the 0.2 s trigger delay has passed, and stops
 * ticking when the full duration is reached. Nothing is shot unless the owner keeps calling Update
 * after Play.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// One shot of a weapon at a point. The weapon fires when the prepare phase is over; the
    /// duration is the weapon's own shooting animation.
    /// </summary>
    public class ShootAnimation : IActionAnimation
    {
        private const float TriggerDelay = 0.2f;

        private float timeScale = 1f;
        private float elapsedTime;
        private bool isPlaying;
        private bool hasFired;

        public ShootAnimation(Vector3 targetPoint, UnitType targetType, IWeaponView weapon)
        {
            TargetPoint = targetPoint;
            TargetType = targetType;
            Weapon = weapon;
        }

        public Vector3 TargetPoint { get; private set; }

        public UnitType TargetType { get; private set; }

        public IWeaponView Weapon { get; private set; }

        public float PrepareDuration
        {
            get { return TriggerDelay; }
        }

        public float Duration
        {
            // Read from the weapon and scaled on every call, so TotalDuration changes if
            // SetTimeScale is called during play. Without a weapon it is 0.
            get { return Weapon != null ? Weapon.GetShootingDuration(TargetPoint, TargetType) * timeScale : 0f; }
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            elapsedTime = 0f;
            isPlaying = true;
            hasFired = false;
        }

        public void SetTimeScale(float scale)
        {
            timeScale = scale;
        }

        public void Update(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }

            elapsedTime += deltaTime;
            // hasFired limits the shot to one per Play. For example, with a 1 s shooting duration,
            // the shot fires on the first update at or past 0.2 s and playback ends at 1.2 s.
            if (!hasFired && elapsedTime >= PrepareDuration)
            {
                hasFired = true;
                if (Weapon != null)
                {
                    // Without a weapon the shot is marked as fired, but nothing happens.
                    Weapon.ShootAt(TargetPoint, TargetType);
                }
            }

            if (elapsedTime >= TotalDuration)
            {
                isPlaying = false;
            }
        }

        public void Stop()
        {
            // Stopping before 0.2 s means the weapon never fires, and a later Play resets
            // hasFired.
            isPlaying = false;
        }
    }
}
