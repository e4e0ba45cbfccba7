using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// Enemy shooting animation that waits a fixed 0.2 s before the weapon's shooting duration.
    /// </summary>
    public class EnemyShootAnimation : IActionAnimation
    {
        public EnemyShootAnimation(UnitType unitType, IEnemyWeaponView enemy)
        {
            Enemy = enemy;
            UnitType = unitType;
        }

        public UnitType UnitType { get; private set; }
        public IEnemyWeaponView Enemy { get; private set; }

        public float PrepareDuration { get { return 0.2f; } }
        /// <summary>
        /// The animation carries no target point; the enemy views do not aim by it, so the
        /// current barrel end stands in.
        /// </summary>
        public float Duration { get { return Enemy.GetShootingDuration(Enemy.GetCurrentBarrelEndPoint(UnitType), UnitType); } }
        /// <summary>
        /// Example: a shooting duration of 0.5 s gives 0.7 s in total.
        /// </summary>
        public float TotalDuration { get { return Duration + PrepareDuration; } }

        public void Play()
        {
            Enemy.ShootAt(Enemy.GetCurrentBarrelEndPoint(UnitType), UnitType);
        }

        /// <summary>
        /// Time scale is ignored, so this animation keeps playing at normal speed.
        /// </summary>
        public void SetTimeScale(float factor)
        {
            //We don't stop this animation - as it relies to logic that we can't pause
        }

        public void Update(float deltaTime)
        {
            //not required in this case
        }

        public void Stop()
        {
        }
    }
}
