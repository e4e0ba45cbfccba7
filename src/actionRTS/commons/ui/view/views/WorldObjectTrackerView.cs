/*
 * Keeps a UI element over a point in the world. Each LateUpdate converts the target's world
 * position plus worldOffset into canvas space through the lookup camera, then adds screenOffset.
 * The target is either a Transform that is followed as it moves or a fixed position, depending on
 * which SetTarget overload was called last. Nothing moves until SetCamera has been called and
 * Start has cached the transform.
 */
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.utils.helpers;

using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views {
	public class WorldObjectTrackerView : MonoBehaviourBase {
		public Camera LookupCamera {
			get {
				return lookupCamera;
			}
		}

		/// <summary>
		/// A followed transform that is null gives Vector3.zero, which LateUpdate treats as having
		/// no target; a result that lands exactly on the origin is skipped the same way.
		/// </summary>
		public Vector3 TargetWorldPosition {
			get {
				Vector3 targetPosition = Vector3.zero;
				
				if (isFollowsObject) {
					if (targetTransform != null) {
						targetPosition = targetTransform.position + worldOffset;
					}
				} else {
					targetPosition = this.targetPosition + worldOffset;
				}

				return targetPosition;
			}
		}

		[SerializeField] protected Vector3 worldOffset = Vector3.zero;
		[SerializeField] protected Vector2 screenOffset = (Vector2)Vector3.zero;

		protected Vector3 targetPosition;
		protected Transform targetTransform;
		protected Transform selfTransform;
		protected bool isFollowsObject;

		protected Camera lookupCamera;

		public override void Start() {
			base.Start();

			selfTransform = transform;
		}

		public void SetCamera(Camera camera) {
			lookupCamera = camera;
		}

		public void SetScreenOffset(Vector2 offset) {
            screenOffset = offset;
        }

		#region Target

		public void SetTarget(Transform target) {
			isFollowsObject = true;

			targetTransform = target;
		}

		public void SetTarget(Vector3 target) {
			isFollowsObject = false;

			targetPosition = target;
		}

		#endregion

		/// <summary>
		/// LateUpdate runs after every Update in the frame, so a followed object has already moved
		/// by the time the position is read.
		/// </summary>
		protected virtual void LateUpdate() {
			if (lookupCamera == null || selfTransform == null || TargetWorldPosition == Vector3.zero) {
				return;
			}

			selfTransform.localPosition = (Vector3)(CameraHelper.WorldspacePositionInCanvasSpace(lookupCamera, TargetWorldPosition, CanvasView.Instance.CanvasRect) + screenOffset);
		}
	}
}
