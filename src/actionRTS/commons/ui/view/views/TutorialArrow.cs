/*
 * Keeps a tutorial arrow pinned to a target every frame. The follow methods store the target, the
 * offset and the mode, set the Z rotation, place the arrow once at once and activate it. Update
 * repeats the placement while a target is set, and Hide clears it. A UI target's world position
 * plus the offset is copied directly. A world-space target is projected through the main camera
 * into canvas coordinates by CameraHelper.
 */
namespace com.elroria.actionRTS.commons.ui.view.views {
    using com.elroria.actionRTS.utils.helpers;
    using UnityEngine;

    public class TutorialArrow : MonoBehaviour {
        private GameObject _target;
        private bool _is2dTarget;
        private Vector3 _offset;

        #region Public Methods

        /// <summary>
        ///     Stops following all targets and hides the panel
        /// </summary>
        public void Hide() {
            _target = null;
            gameObject.SetActive(false);
        }

        public void Follow2dTarget(GameObject target, float rotation, Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _is2dTarget = true;

            // Negated so that a positive rotation turns the arrow clockwise, since Unity's
            // positive Z rotation is counterclockwise.
            gameObject.transform.localEulerAngles = new Vector3(0, 0, -rotation);

            // Placed before activation, so the arrow does not appear for a frame at its previous
            // spot.
            Update2dTarget();

            gameObject.SetActive(true);
        }

        public void Follow3dTarget(GameObject target, float rotation, Vector3 offset = new Vector3()) {
            _target = target;
            _offset = offset;
            _is2dTarget = false;

            gameObject.transform.localEulerAngles = new Vector3(0, 0, -rotation);

            Update3dTarget();

            gameObject.SetActive(true);
        }

        public void Update() {
            // A destroyed target also compares equal to null through Unity's overloaded operator,
            // so following stops rather than throwing.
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
            gameObject.transform.position = _target.transform.position + _offset;
        }

        private void Update3dTarget() {
            var position = CameraHelper.WorldspacePositionInCanvasSpace(Camera.main, _target.transform.position, CanvasView.Instance.CanvasRect);
            // The result is an anchored position, so it matches the canvas only if the arrow's
            // anchors fit the canvas space CameraHelper computes for.
            gameObject.GetComponent<RectTransform>().anchoredPosition = position;
        }

        #endregion
    }
}
