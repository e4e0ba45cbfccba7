/*
 * Accordion group settings component that stores a transition mode, instant or tween, and a
 * duration; Unity adds a vertical layout group, content size fitter and toggle group alongside it.
 */
namespace UnityEngine.UI.Extensions
{
    [RequireComponent (typeof(VerticalLayoutGroup))]
    [RequireComponent (typeof(ContentSizeFitter))]
    [RequireComponent (typeof(ToggleGroup))]
    [AddComponentMenu ("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        [SerializeField] Accordion.Transition m_Transition;
        /// <summary>
        /// Defaults to 0.3 seconds; the transitionDuration setter does no range check.
        /// </summary>
        [SerializeField] private float m_TransitionDuration = 0.3f;

        public Accordion.Transition transition { get { return m_Transition; } set { m_Transition = value; } }

        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }

        /// <summary>
        /// Transition mode for the maskable graphic.
        /// </summary>
        public enum Transition
        {
            Instant,
            Tween
        }
    }
}
