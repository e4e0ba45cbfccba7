/*
 * Places a one-shot, clickable button over a tutorial target, so a tutorial step can wait for the
 * player to click that spot. The follow methods store the target, size and offset, position the
 * button, activate it and replace its click listeners with one handler. That handler hides the
 * button, clears the listeners and runs the supplied action. Update keeps the button over the
 * target each frame until Hide clears it. UI targets give the button their own size, while world
 * targets use the sizeRef size at their projected canvas position.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using System;
    using com.elroria.actionRTS.utils.helpers;
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialInvisibleButton : MonoBehaviour {
        /// <summary>
        /// Looked up lazily on the first follow call. Until then both placement methods return
        /// early.
        /// </summary>
        private Button _button;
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

        /// <summary>
        /// The sizeRef is ignored on the 2D path; the button takes the target's size instead.
        /// </summary>
        public void Follow2dTarget(GameObject target, Action actionToPerform, Rect sizeRef = new Rect(), Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _sizeRef = sizeRef;
            _is2dTarget = true;

            Update2dTarget();

            gameObject.SetActive(true);

            // The lookup comes after the placement call above, so on the very first follow call
            // that placement returns early and the next Update positions the button for the first
            // time.
            if (_button == null) {
                _button = gameObject.GetComponent<Button>();
            }

            // Clears the handler from any earlier step, so one click runs only the newest action.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => {
                // The button hides itself and drops its listeners before running the action. A
                // second click therefore cannot run the action twice, and an action that calls a
                // follow method again keeps its newly added handler.
                _button.gameObject.SetActive(false);
                _button.onClick.RemoveAllListeners();
                actionToPerform();
            });
        }

        public void Follow3dTarget(GameObject target, Action actionToPerform, Rect sizeRef = new Rect(), Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _sizeRef = sizeRef;
            _is2dTarget = false;

            Update3dTarget();

            gameObject.SetActive(true);

            if (_button == null) {
                _button = gameObject.GetComponent<Button>();
            }

            // Same one-shot setup as the 2D path.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => {
                _button.gameObject.SetActive(false);
                _button.onClick.RemoveAllListeners();
                actionToPerform();
            });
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
            if (_button == null) {
                return;
            }

            // Targets without a RectTransform leave the button where it was.
            var rect = _target.GetComponent<RectTransform>();
            if (rect != null) {
                _button.transform.position = _target.transform.position + _offset;
                // Copied every frame, so the button tracks size changes of the target as well as
                // its position.
                _button.rectTransform().sizeDelta = rect.rect.size;
            }
        }

        private void Update3dTarget() {
            if (_button == null) {
                return;
            }

            var position = CameraHelper.WorldspacePositionInCanvasSpace(Camera.main, _target.transform.position, CanvasView.Instance.CanvasRect);
            _button.GetComponent<RectTransform>().anchoredPosition = position;
            // A default Rect gives the button zero size, so callers of the 3D path must pass a
            // real sizeRef.
            _button.rectTransform().sizeDelta = new Vector2(_sizeRef.width, _sizeRef.height);
        }

        #endregion
    }
}
