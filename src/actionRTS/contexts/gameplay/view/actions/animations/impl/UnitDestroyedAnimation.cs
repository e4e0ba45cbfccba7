/*
 * Plays a unit's destruction. Its length is what the unit view reports for its destroy animation,
 * and Play shakes the camera for one second and starts that animation at once. PrepareDuration is
 * never assigned, so it stays 0 and TotalDuration equals Duration; Update, SetTimeScale and Stop
 * do nothing.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    public class UnitDestroyedAnimation : IActionAnimation
    {
        private IUnitView unit;

        public UnitDestroyedAnimation(IUnitView unit)
        {
            this.unit = unit;

            Duration = unit.DestroyDuration();
        }

        public float PrepareDuration
        {
            get;
            private set;
        }

        public float Duration
        {
            get;
            private set;
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            MonoSingleton<CameraManager>.Instance.ShakeCamera(1);
            unit.DestroyAnimation();
        }

        public void SetTimeScale(float factor)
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
