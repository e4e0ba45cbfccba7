/*
 * Plays one unit's attack on a destructible target. The constructor asks the unit view how long
 * aiming and shooting will take, and the timeline is that aim time plus a start delay, followed by
 * the shot. Play resets the clock. While the delay runs, each Update keeps a unit with a fixed
 * turret facing the target's aim point. Once the delay has passed, Update fires a single shot
 * unless the unit already has a projectile out.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    public class UnitAttackAnimation : IActionAnimation
    {
        private readonly bool isTargetHeadQuarter;
        private readonly IUnitView Unit;
        private readonly IDestructibleView target;
        private readonly float delayTime;

        private readonly float prepareDuration;

        private float elapsedTime;
        private bool isDelayTime;

        private float ScaledDuration;

        public UnitAttackAnimation(IUnitView unit, IDestructibleView target, float delayTime = 0) :
            this(unit, target, delayTime, -1, Vector3.zero)
        {
        }

        private float TimeScale = 1;

        public UnitAttackAnimation(IUnitView unit, IDestructibleView target, float delayTime, float desiredRotation, Vector3 positionInFuture)
        {
            Unit = unit;
            this.target = target;
            this.delayTime = delayTime;
            // Worked out once here and handed to ShootAt when the shot fires.
            isTargetHeadQuarter = target is HeadquarterView;
            // A negative desiredRotation, such as the -1 the shorter constructor passes, means aim
            // from the unit's current position and turret yaw; otherwise the given future position
            // and rotation are used to compute the aim time.
            if (desiredRotation < 0)
                prepareDuration = unit.GetPrepareShootingDuration(unit.Object.transform.position, target.AimPoint.position, unit.Turret.transform.eulerAngles.y);
            else
                prepareDuration = unit.GetPrepareShootingDuration(positionInFuture, target.AimPoint.position, desiredRotation);
            Duration = unit.GetShootingDuration(target.AimPoint);
        }

        public float PrepareDuration
        {
            // Includes the start delay, so a 0.4 s aim time with a 0.6 s delay reports 1.0 s.
            get { return prepareDuration + delayTime; }
        }

        public float Duration
        {
            get
            {
                return ScaledDuration;
            }
            private set
            {
                // Multiplied by TimeScale as it stands at assignment; the constructor is the only
                // place that assigns it.
                ScaledDuration = value * TimeScale;
            }
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            elapsedTime = 0;
            isDelayTime = true;
        }

        public void SetTimeScale(float factor)
        {
            TimeScale = factor;
        }

        public void Update(float deltaTime)
        {
            if (isDelayTime)
            {
                // Only a unit whose turret cannot turn is rotated as a whole, and not while it is
                // already rotating.
                if (Unit.TurretDoesNotRotate && !Unit.IsRotating)
                    Unit.RotateToLookAtPoint(target.AimPoint.position);

                elapsedTime += deltaTime;
                if (elapsedTime >= delayTime)
                {
                    // The shot is skipped if a projectile is still out. Either way the delay phase
                    // ends here, so Update does no more work until Play is called again.
                    if (Unit.Projectile == null)
                    {
                        Unit.ShootAt(target.AimPoint.position, isTargetHeadQuarter);
                    }
                    isDelayTime = false;
                }
            }
        }

        public void Stop()
        {
        }
    }
}
