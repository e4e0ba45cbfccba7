// Stand-in for the Unity engine's UnityEngine.UI layout and scrolling: ScrollRect, the layout groups and ContentSizeFitter.
// They keep their settings; no layout is computed. ScrollRect keeps its normalized position and raises onValueChanged
// when it changes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        private ScrollRectEvent changed;
        private int changedOwner;
        private Vector2 position = new Vector2(0f, 1f);

        public ScrollRectEvent onValueChanged { get { return PerInstance.Get(this, ref changed, ref changedOwner); } set { PerInstance.Set(this, ref changed, ref changedOwner, value); } }
        // Serialized as in Unity, so a prefab's scroll view has its content and viewport objects.
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public void StopMovement() { velocity = Vector2.zero; }

        /// <summary>(0,0) is the bottom left of the content, (1,1) the top right; a new scroll starts at the top.</summary>
        public Vector2 normalizedPosition {
            get { return position; }
            set { if (position == value) return; position = value; onValueChanged.Invoke(value); }
        }
        public float horizontalNormalizedPosition { get { return position.x; } set { normalizedPosition = new Vector2(value, position.y); } }
        public float verticalNormalizedPosition { get { return position.y; } set { normalizedPosition = new Vector2(position.x, value); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour {
        private RectOffset offsets = new RectOffset();
        public RectOffset padding { get { return offsets; } set { offsets = value; } }
        public TextAnchor childAlignment { get; set; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }
}
