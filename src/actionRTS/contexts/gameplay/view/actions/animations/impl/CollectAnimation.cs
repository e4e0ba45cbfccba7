/*
 * Wraps a collectible's pickup as an animation with no prepare phase and a fixed half-second
 * duration. Play triggers the collectible's own Collect, and the other members are empty, so the
 * scheduler only uses the 0.5 seconds to space out what follows.
 */
using com.elroria.actionRTS.contexts.gameplay.view.views.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    /// <summary>
    /// A unit picking up a collectible as it passes it.
    /// </summary>
    public class CollectAnimation : IActionAnimation
    {
        /// <summary>
        /// Fixed for every collectible, and not changed by SetTimeScale because that method does
        /// nothing here.
        /// </summary>
        private const float CollectDuration = 0.5f;

        private readonly ICollectibleView collectible;

        public CollectAnimation(ICollectibleView collectible)
        {
            this.collectible = collectible;
        }

        public float PrepareDuration
        {
            get { return 0f; }
        }

        public float Duration
        {
            get { return CollectDuration; }
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public void Play()
        {
            // A null collectible still takes up its 0.5 seconds but shows nothing.
            if (collectible != null)
            {
                collectible.Collect();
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
