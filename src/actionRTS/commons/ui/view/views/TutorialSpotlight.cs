/*
 * Darkens the screen except for a rectangular hole around a tutorial target. The dark area is
 * built from four panels around the SpotlightTarget rect. The follow methods store the target,
 * size and offset, lay the panels out once and activate the object. Update repeats the layout each
 * frame while a target is set, and Hide stops it. Placement moves SpotlightTarget over the target
 * and sizes it. AdjustSpotlightPanels then sizes the top, bottom, left and right panels to fill
 * the rest of this object's rect.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using com.elroria.actionRTS.utils.helpers;
    using UnityEngine;

    public class TutorialSpotlight : MonoBehaviour {

        [SerializeField]
        protected GameObject SpotlightTarget;

        [SerializeField]
        protected RectTransform SpotlightBottomPanel;

        [SerializeField]
        protected RectTransform SpotlightLeftPanel;

        [SerializeField]
        protected RectTransform SpotlightRightPanel;

        [SerializeField]
        protected RectTransform SpotlightTopPanel;

        private GameObject _target;
        private bool _is2dTarget;
        private Vector3 _offset;
        private Rect _sizeRef;

        #region Public Methods

        /// <summary>
        ///     Stops following all targets and hides the panel
        /// </summary>
        public void Hide() {
            _target = null;
            gameObject.SetActive(false);
        }

        public void Follow2dTarget(GameObject target, Rect sizeRef = new Rect(), Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _sizeRef = sizeRef;
            _is2dTarget = true;

            // Adjust dark overlay panel
            Update2dTarget();

            gameObject.SetActive(true);
        }

        public void Follow3dTarget(GameObject target, Rect sizeRef = new Rect(), Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _sizeRef = sizeRef;
            _is2dTarget = false;

            // Adjust dark overlay panel             
            Update3dTarget();

            gameObject.SetActive(true);
        }

        public void Update() {
            if (_target != null) {
                if (_is2dTarget) {
                    Update2dTarget();
                }
                else {
                    Update3dTarget();
                }
            }
        }

        #endregion

        #region Private and Protected Methods

        private void Update2dTarget() {
            var rect = _target.GetComponent<RectTransform>();
            var spotlightRect = SpotlightTarget.gameObject.GetComponent<RectTransform>();
            // Targets without a RectTransform leave the spotlight unchanged.
            if (rect != null) {
                // Uses the rect's centre rather than the transform position, so the hole is
                // centred on the target whatever its pivot.
                var vec = rect.TransformPoint(rect.rect.center);
                SpotlightTarget.transform.position = vec;
                // A zero-size sizeRef means the hole takes the target's own size. The Abs guards
                // against negative sizes.
                if (_sizeRef.size == Vector2.zero) {
                    spotlightRect.sizeDelta = new Vector3(Mathf.Abs(rect.rect.width), Mathf.Abs(rect.rect.height));
                }
                else {
                    spotlightRect.sizeDelta = new Vector3(Mathf.Abs(_sizeRef.width), Mathf.Abs(_sizeRef.height));
                }

                AdjustSpotlightPanels();
            }
        }

        private void Update3dTarget() {
            var rect = SpotlightTarget.gameObject.GetComponent<RectTransform>();
            var position = CameraHelper.WorldspacePositionInCanvasSpace(Camera.main, _target.transform.position, CanvasView.Instance.CanvasRect);
            rect.anchoredPosition = position;
            // Used without a fallback, so a default Rect gives a zero-size hole on this path.
            rect.sizeDelta = new Vector2(_sizeRef.width, _sizeRef.height);
            AdjustSpotlightPanels();
        }

        private void AdjustSpotlightPanels() {
            var rect = gameObject.GetComponent<RectTransform>();
            var targetRect = SpotlightTarget.GetComponent<RectTransform>();
            // Turns the hole's anchored position, taken as measured from the centre with Y up,
            // into the distance of its top-left corner from this rect's top-left, with Y down.
            // Example: rect 1920x1080, hole 200x100 at (100, 50), so x = 100 + 960 - 100 = 960 and
            // y = -50 + 540 - 50 = 440.
            var spotlightPos = new Vector2(targetRect.anchoredPosition.x + rect.rect.width / 2.0f - targetRect.rect.width / 2.0f, -targetRect.anchoredPosition.y + rect.rect.height / 2.0f - targetRect.rect.height / 2.0f);
            // The offset shifts the panels, and so the visible hole, but not SpotlightTarget
            // itself.
            spotlightPos.x += _offset.x;
            spotlightPos.y += _offset.y;

            // Top panel spans the full width down to the hole. Continuing the example, its height
            // is 440.
            SpotlightTopPanel.sizeDelta = new Vector2(rect.rect.width, spotlightPos.y);

            // Negative Y values measure downward from the top edge. The example gives a bottom
            // panel at -540 with height 1080 - 440 - 100 = 540, so 440 + 100 + 540 fills 1080.
            SpotlightBottomPanel.anchoredPosition = new Vector2(0, -(spotlightPos.y + targetRect.rect.height));
            SpotlightBottomPanel.sizeDelta = new Vector2(rect.rect.width, rect.rect.height - spotlightPos.y - targetRect.rect.height);

            SpotlightLeftPanel.anchoredPosition = new Vector2(0, -spotlightPos.y);
            // Left and right panels span only the hole's height. Example: the left panel is 960
            // wide, and the right one sits at 1160 and is 760 wide, so 960 + 200 + 760 fills 1920.
            // A hole reaching past an edge gives a negative size to that side's panel.
            SpotlightLeftPanel.sizeDelta = new Vector2(spotlightPos.x, targetRect.rect.height);

            SpotlightRightPanel.anchoredPosition = new Vector2(spotlightPos.x + targetRect.rect.width, -spotlightPos.y);
            SpotlightRightPanel.sizeDelta = new Vector2(rect.rect.width - spotlightPos.x - targetRect.rect.width, targetRect.rect.height);
        }

        #endregion
    }
}
