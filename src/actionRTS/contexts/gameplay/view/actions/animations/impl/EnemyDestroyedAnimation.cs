/*
 * Plays an enemy object's destruction. The constructor reads the length from the destructible
 * view, so the duration is fixed when the animation is created. Play shakes the camera through the
 * CameraManager singleton and starts the view's own destroy animation. Time scale, updates and
 * stopping are ignored.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// An enemy object blowing up. The camera shakes unless the action camera is switched off.
    /// </summary>
    public class EnemyDestroyedAnimation : IActionAnimation
    {
        private readonly IDestructibleView enemy;
        private readonly bool isActionCameraOff;

        public EnemyDestroyedAnimation(IDestructibleView enemy, bool isActionCameraOff)
        {
            this.enemy = enemy;
            this.isActionCameraOff = isActionCameraOff;
            // With a null enemy the animation lasts 0 seconds.
            Duration = enemy != null ? enemy.DestroyDuration() : 0f;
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
            // The shake does not depend on the enemy, so it still happens with a null enemy unless
            // the action camera is off.
            if (!isActionCameraOff)
            {
                MonoSingleton<CameraManager>.Instance.ShakeCamera(1);
            }

            // Guarded separately from the shake, so a missing view only skips the destroy
            // animation.
            if (enemy != null)
            {
                enemy.DestroyAnimation();
            }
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
