using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// An enemy weapon turning to follow a unit: the prepare phase is the turn towards the unit
    /// (seen from the position the unit is at when aiming starts), the duration is how long it
    /// then keeps following.
    /// </summary>
    public class EnemyAimAnimation : IActionAnimation
    {
        private readonly float aimingDuration;
        private float timeScale = 1f;

        public EnemyAimAnimation(IEnemyWeaponView enemy, IUnitView unit, UnitType unitType, Vector3 position, float duration)
        {
            Enemy = enemy;
            Unit = unit;
            UnitType = unitType;
            Position = position;
            Duration = duration;
            aimingDuration = enemy != null ? enemy.GetAimingDuration(position, unitType) : 0f;
        }

        public IEnemyWeaponView Enemy { get; private set; }

        public IUnitView Unit { get; private set; }

        public UnitType UnitType { get; private set; }

        public Vector3 Position { get; private set; }

        public float PrepareDuration
        {
            get { return aimingDuration * timeScale; }
        }

        public float Duration { get; private set; }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            if (Enemy != null && Unit != null)
            {
                Enemy.AimAt(Unit.AimPoint, UnitType, TotalDuration, PrepareDuration);
            }
        }

        /// <summary>
        /// Speeds up (below 1) or slows down the turn towards the unit.
        /// </summary>
        public void SetTimeScale(float scale)
        {
            timeScale = scale;
        }

        public void Update(float deltaTime)
        {
        }

        public void Stop()
        {
        }
    }
}
