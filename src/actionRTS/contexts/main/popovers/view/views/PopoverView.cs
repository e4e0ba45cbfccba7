/*
 * Renders one popover: one text per entry, taken from a pool, and a box with a tip placed against
 * the target rect. Init fills the texts before positioning, because placement depends on the box
 * size. The box is first placed below the target, and layout is then forced so its bounds are
 * current. After that it is flipped above the target, or shifted left, if it would leave BoxArea.
 */
using System;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.popovers.view.views
{
    [RequireComponent(typeof(RectTransform))]
    public class PopoverView : MonoBehaviour
    {
        #region Inspector fields

        [SerializeField]
        [Tooltip("Rect of the text box")]
        protected RectTransform Box;

        [SerializeField]
        [Tooltip("Container of the text box")]
        protected RectTransform BoxContainer;

        [SerializeField]
        [Tooltip("Default offset of box relative to popover pivot when positioned under target")]
        protected Vector2 DefaultBoxOffset;

        [SerializeField]
        protected GameObjectPool TextPool;

        [SerializeField]
        [Tooltip("Rect of the tip")]
        protected RectTransform Tip;

        #endregion


        #region Non-Inspector Fields

        private RectTransform rectTransform;
        private RectTransform target;

        #endregion


        #region Properties

        public RectTransform BoxArea { get; set; }
        #endregion


        #region Public Methods

        public void Clear()
        {
            // Returns every text to the pool so that repeated Init calls do not pile up texts.
            TextPool.ReturnAll();
        }

        public void Init(PopoverVO vo)
        {
            Clear();

            foreach (PopoverTextVO popoverText in vo.Texts)
            {
                var text = TextPool.Get<TextLocalizer>();
                text.LoadFromVO(popoverText.Text);

                TextAnchor textAnchor;
                switch (popoverText.TextAlignment)
                {
                    case TextAlignment.Left:
                        textAnchor = TextAnchor.MiddleLeft;
                        break;
                    case TextAlignment.Center:
                        textAnchor = TextAnchor.MiddleCenter;
                        break;
                    case TextAlignment.Right:
                        textAnchor = TextAnchor.MiddleRight;
                        break;
                    default:
                        // Only the three TextAlignment values are mapped; anything else throws.
                        throw new ArgumentOutOfRangeException();
                }

                text.TextObject.alignment = textAnchor;
            }

            target = vo.Target;

            UpdatePosition();
        }
        #endregion


        #region Unity Methods

        protected void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            TextPool.Template.SetActive(false);
        }
        #endregion


        #region Other Methods

        private void AdjustPosition()
        {
            var textRectTransform = BoxArea;
            var boxRectTransform = Box;

            var childBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(textRectTransform, boxRectTransform);

            // Overflow is measured in BoxArea space. For example, BoxArea yMin -300 and a box
            // bottom of -350 give 50 below. A box right edge of 540 against xMax 500 gives 40 to
            // the right.
            var bottomEdgeDistance = textRectTransform.rect.yMin - childBounds.min.y;
            var rightEdgeDistance = childBounds.max.x - textRectTransform.rect.xMax;

            // Popover box does not fit into the area
            if (bottomEdgeDistance > 0 || rightEdgeDistance > 0)
            {
                // The box is moved only once: above the target when it overflows the bottom, and
                // left by the right overflow (here -40). A box that still does not fit stays where
                // it was placed.
                SetPosition(target, bottomEdgeDistance > 0, rightEdgeDistance > 0 ? -rightEdgeDistance : 0);
            }
        }

        private void SetPosition(RectTransform targetRect, bool aboveTarget, float moveLeft)
        {

            // The anchor point is the target's horizontal center on its top edge when above, or on
            // its bottom edge when below. It is converted through world space into this view's
            // parent space.
            var worldPos = targetRect.TransformPoint(new Vector2(targetRect.rect.center.x, aboveTarget ? targetRect.rect.yMax : targetRect.rect.yMin));

            var pos = rectTransform.parent.InverseTransformPoint(worldPos);
            rectTransform.anchoredPosition = pos;

            // A bottom pivot when above makes the box grow upward from the anchor, and a top pivot
            // when below makes it grow downward. The vertical offset is mirrored to match.
            BoxContainer.pivot = new Vector2(0, aboveTarget ? 0 : 1);
            BoxContainer.anchoredPosition = new Vector2(DefaultBoxOffset.x + moveLeft, aboveTarget ? -DefaultBoxOffset.y : DefaultBoxOffset.y);

            Tip.pivot = new Vector2(0.5f, aboveTarget ? 0 : 1);
            Tip.anchoredPosition = new Vector2(0, aboveTarget ? Tip.rect.height : 0);
            // Flipping the tip's vertical scale makes it point down at the target. With the bottom
            // pivot, offsetting it by its own height keeps the mirrored image above the anchor.
            Tip.localScale = aboveTarget ? new Vector3(1, -1, 1) : Vector3.one;
        }

        private void UpdatePosition()
        {
            SetPosition(target, false, 0);
            // Forcing a canvas update makes the new texts and position count before AdjustPosition
            // measures the bounds.
            Canvas.ForceUpdateCanvases();

            AdjustPosition();
        }
        #endregion
    }
}
