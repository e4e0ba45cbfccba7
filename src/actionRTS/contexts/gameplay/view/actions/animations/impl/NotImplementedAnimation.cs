using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// Stands for an action the map has no animation for; it takes no time and only logs.
    /// </summary>
    public class NotImplementedAnimation : IActionAnimation
    {
        public NotImplementedAnimation(string actionName)
        {
            ActionName = actionName;
        }

        public string ActionName { get; private set; }

        public float PrepareDuration
        {
            get { return 0f; }
        }

        public float Duration
        {
            get { return 0f; }
        }

        public float TotalDuration
        {
            get { return 0f; }
        }

        public void Play()
        {
            Debug.LogWarning("No animation for action " + ActionName);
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
