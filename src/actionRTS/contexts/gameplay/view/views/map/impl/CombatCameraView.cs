/*
 * Drives a tilted overhead camera above a ground plane at y = 0. A normalised zoom stage (0..1) is
 * turned, through the selected configuration properties and curves, into a camera distance, pitch,
 * field of view, yaw and clip planes. Every write to CurrentPosition goes through ClampPosition,
 * so the ground point the camera looks at stays inside viewArea. Each Update first eases back to a
 * saved pose while restoring, then glides toward a follow target and fires a one-shot callback
 * once close enough. Keyboard, scroll and swipe input cancel following, and pinch or swipe input
 * does nothing while restoring.
 */
using com.elroria.actionRTS.configurations;
using System;
using UnityEngine;
using DeviceOrientation = UnityEngine.DeviceOrientation;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    ///   View counter part of CameraViewMediator
    ///   Handles camera interaction in isometric style
    /// </summary>
    public class CombatCameraView : CameraView
    {
        /// <summary>
        ///   Configuration for the camera component
        ///   It provides multiple sets of properties for options different aspect ratios
        /// </summary>
        public CombatCameraConfiguration Configuration;

        /// <summary>
        /// Corners of the viewport projected onto the plane at viewAreaYPos; bit 0 of the index is
        /// viewport x and bit 1 is viewport y, so 0=(0,0), 1=(1,0), 2=(0,1), 3=(1,1), which is why
        /// the gizmo outline goes 0-1-3-2.
        /// </summary>
        private readonly Vector3[] viewportAreaPoints = new Vector3[4];
        private float viewAreaYPos;
        /// <summary>
        /// Rect x/y map to world x/z; covers -500..500 on both axes until SetViewArea replaces it.
        /// </summary>
        private Rect viewArea = new Rect(-500, -500, 1000, 1000);
        /// <summary>
        /// Passed by ref on every read of CurrentProperties, so GetProperties may rewrite it.
        /// </summary>
        private int propertiesIndex;

        #region Camera Properties

        private CombatCameraConfiguration.Properties CurrentProperties => Configuration.GetProperties(ref propertiesIndex);

        /// <summary>
        /// Yaw is derived from zoomStage, but the transform only turns when UpdateYawAngle runs.
        /// </summary>
        private float YawAngle => CalculateYawAngle(zoomStage);


        private Quaternion Angle => Quaternion.Euler(CurrentProperties.pitchAngle, YawAngle, 0);

        private Vector3 ZoomDirection => Angle * Vector3.forward;

        private float TargetAspect => CurrentProperties.targetAspectRatio.x / CurrentProperties.targetAspectRatio.y;

        /// <summary>
        /// Blends the real aspect with the configured one: with aspect 1.5, target 16:9 (about
        /// 1.78) and factor 0.5 this gives about 1.64; zoom limits, swipe speed and view height are
        /// all divided by it.
        /// </summary>
        private float ViewportScaleFactor => Mathf.Lerp(Camera.aspect, TargetAspect, CurrentProperties.targetAspectRatioFactor);

        private float ZoomMax => CurrentProperties.zoomMaxOut / ViewportScaleFactor;

        private float ZoomMin => CurrentProperties.zoomMaxIn / ViewportScaleFactor;

        /// <summary>
        /// Current distance relative to the closest one, scaled by FOV relative to the stage-1 FOV;
        /// e.g. zoomFactor at twice ZoomMin with the stage-1 FOV gives 2, doubling pan speed.
        /// </summary>
        private float ZoomLevel => zoomFactor / ZoomMin * (Camera.fieldOfView / CalculateFOVAngle(1));

        private float SwipeSpeed => CurrentProperties.swipeSpeed / ViewportScaleFactor;

        public float ViewAreaHeight => CurrentProperties.viewAreaHeight / ViewportScaleFactor;

        public Vector4 ViewAreaBounds => new Vector4(viewArea.xMin, viewArea.yMin, viewArea.xMax, viewArea.yMax);

        #endregion

        #region Zoom

        /// <summary>
        /// zoomFactor is the distance from the ground focus point along ZoomDirection; zoomStage is
        /// its 0..1 position between ZoomMin and ZoomMax.
        /// </summary>
        private float zoomFactor;
        private float zoomStage;

        #endregion

        #region Yaw

        /// <summary>
        /// Yaw already applied to the transform; UpdateYawAngle rotates only by the difference.
        /// </summary>
        private float lastYawAngle;

        #endregion

        #region Position

        private bool isFollowingTarget;
        private Vector3 targetPosition;
        private float targetZoomStage;
        private bool isRestoringPosition;
        private Vector3 wantedPosition;
        private Quaternion wantedRotation;

        protected override Vector3 CurrentPosition
        {
            get { return base.CurrentPosition; }
            set { base.CurrentPosition = ClampPosition(value); }
        }

        /// <summary>
        /// Zero while not following, so a pending callback also fires on the next Update after
        /// Reset stops following.
        /// </summary>
        public float DistanceToTargetPosition => isFollowingTarget ? (CurrentPosition - targetPosition).magnitude : 0;

        #endregion

        public override void Awake()
        {
            base.Awake();

            // Must happen before anything reads CurrentProperties, which Start does.
            propertiesIndex = Configuration.DefaultPropertiesIndex; //select current
        }

        public override void Start()
        {
            base.Start();

            zoomFactor = Mathf.Clamp(CurrentProperties.zoomDefault, ZoomMin, ZoomMax);
            // E.g. ZoomMin 20, ZoomMax 60 and default 30 give stage 0.25.
            zoomStage = (zoomFactor - ZoomMin) / (ZoomMax - ZoomMin);

            //fix zoom, camera settings
            SetZoom(zoomStage);

            //initial position
            SetFollowingTarget(new Vector3(25, 0, 25), -1);

            //initial state
            UpdateYawAngle();

            // Start pose becomes the restore target until RestorePosition or RestorePositionAt
            // replaces the position.
            wantedPosition = transform.position;
            wantedRotation = transform.rotation;
        }

        #region Monobehavior

        public void OnDisable()
        {
            // Only the rotation is captured here; the restore position comes from the last saved
            // wantedPosition.
            wantedRotation = transform.rotation;

            isRestoringPosition = true;
            isFollowingTarget = false;
        }

        public override void Update()
        {
            base.Update();

            UpdateRestoringPosition();
            UpdateFollowingTarget();
        }

        private void UpdateRestoringPosition()
        {
            if (isRestoringPosition)
            {
                // Lerp with deltaTime times damping eases exponentially and never lands exactly,
                // hence the thresholds below.
                transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * CurrentProperties.restoringPositionDamping);

                transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * CurrentProperties.restoringRotationDamping);

                // Restoring ends once within 0.1 units and 0.1 degrees.
                if (Vector3.Distance(transform.position, wantedPosition) < 0.1f && Quaternion.Angle(transform.rotation, wantedRotation) < 0.1f)
                {
                    isRestoringPosition = false;
                }
            }
        }

        private void UpdateFollowingTarget()
        {
            // Following waits until restoring is done so the two motions don't fight over the
            // transform.
            if (isFollowingTarget && !isRestoringPosition)
            {
                // Step is proportional to the remaining distance: with speed 2 at 60 fps and 10
                // units left, the camera moves about 0.33 units this frame.
                CurrentPosition = Vector3.MoveTowards(
                    CurrentPosition, targetPosition,
                    Time.deltaTime * Vector3.Distance(CurrentPosition, targetPosition) * CurrentProperties.followingTargetSpeed
                );

                zoomStage = Mathf.MoveTowards(zoomStage, targetZoomStage,
                    Time.deltaTime * Mathf.Abs(zoomStage - targetZoomStage) * CurrentProperties.zoomingAtTargetSpeed
                );

                SetZoom(zoomStage);
            }

            // Checked even when not following.
            if (DistanceToTargetPosition <= CurrentProperties.MoveToTargetPositionTolerance && onCameraReachedTargetCallback != null)
            {
                onCameraReachedTargetCallback();
                // Cleared so the callback fires only once.
                onCameraReachedTargetCallback = null;
            }
        }

        private void UpdateYawAngle()
        {
            var yawAngle = YawAngle;

            //do the rotation after angle was changed
            if (Math.Abs(lastYawAngle - yawAngle) > float.Epsilon)
            {
                var deltaAngle = yawAngle - lastYawAngle;
                // Pivots around the ground point under the view centre so the scene turns in
                // place.
                var origin = GetTargetPointOnLocation(transform.position, transform.forward);

                transform.RotateAround(origin, Vector3.up, deltaAngle);

                lastYawAngle = yawAngle;
            }
        }

        public void OnDrawGizmos()
        {
            if (!Configuration.DrawGizmos)
                return;

            // Outside play mode the corner points keep their last or default zero values.
            if (Application.isPlaying)
                UpdateCameraViewportAreaPoints();

            var bounds = ViewAreaBounds;
            var y = viewAreaYPos;

            Gizmos.color = Color.green;
            Gizmos.DrawLine(new Vector3(bounds.x, y, bounds.y), new Vector3(bounds.z, y, bounds.y));
            Gizmos.DrawLine(new Vector3(bounds.x, y, bounds.w), new Vector3(bounds.z, y, bounds.w));
            Gizmos.DrawLine(new Vector3(bounds.x, y, bounds.y), new Vector3(bounds.x, y, bounds.w));
            Gizmos.DrawLine(new Vector3(bounds.z, y, bounds.y), new Vector3(bounds.z, y, bounds.w));

            Gizmos.color = Color.red;
            Gizmos.DrawLine(viewportAreaPoints[0], viewportAreaPoints[1]);
            Gizmos.DrawLine(viewportAreaPoints[1], viewportAreaPoints[3]);
            Gizmos.DrawLine(viewportAreaPoints[3], viewportAreaPoints[2]);
            Gizmos.DrawLine(viewportAreaPoints[2], viewportAreaPoints[0]);

            var center = GetTargetPointOnLocation(transform.position, transform.forward);

            Gizmos.DrawSphere(center, 1);
            Gizmos.DrawLine(CurrentPosition, center);
        }

        #endregion

        #region Public

        public void SetViewArea(Rect area, float yPosition)
        {
            // Takes effect on the next CurrentPosition assignment; the current position is not
            // re-clamped here.
            viewArea = area;
            viewAreaYPos = yPosition;
        }

        public void SetProperties(int index)
        {
            // Zoom limits, angles and FOV depend on the selected properties, so zoom and yaw are
            // reapplied.
            propertiesIndex = index;
            SetZoom(zoomStage);
            UpdateYawAngle();
        }

        public void SetFollowingTarget(Vector3 worldPosition, float zoom = -1, Action callback = null)
        {
            onCameraReachedTargetCallback = callback;

            // Uses the current zoomFactor, not the target zoom stage.
            targetPosition = CalculateCameraPosition(worldPosition);
            // A negative zoom keeps the current stage; other values are clamped to 0..1.
            targetZoomStage = zoom >= 0 ? Mathf.Clamp01(zoom) : zoomStage;
            isFollowingTarget = true;
        }

        public void RestorePosition()
        {
            // Recomputes only wantedPosition from the current focus point; restoring itself begins
            // in OnDisable.
            var origin = GetTargetPointOnLocation(transform.position, transform.forward);
            wantedPosition = CalculateCameraPosition(origin);
        }

        public void RestorePositionAt(Vector3 worldPosition)
        {
            wantedPosition = CalculateCameraPosition(worldPosition);
        }

        #endregion

        #region Private

        private Action onCameraReachedTargetCallback;

        /// <summary>
        /// Unity also calls a method named Reset when the component is reset in the editor.
        /// </summary>
        private void Reset()
        {
            //stop following point
            isFollowingTarget = false;
        }

        protected override void OnSwipe(Gesture obj)
        {
            base.OnSwipe(obj);
            Reset();
        }

        protected override void MoveByEditorInput()
        {
            base.MoveByEditorInput();

            var deltaPosition = Vector2.zero;

            //move with keyboard arrows
            if (Mathf.Abs(Input.GetAxis("Horizontal")) > float.Epsilon || Mathf.Abs(Input.GetAxis("Vertical")) > float.Epsilon)
            {
                Reset();

                // 150 units per second at full axis, scaled by ZoomLevel.
                deltaPosition.x = Input.GetAxis("Horizontal") * 150 * Time.deltaTime * ZoomLevel;
                deltaPosition.y = Input.GetAxis("Vertical") * 150 * Time.deltaTime * ZoomLevel;

                // Rotating about Vector3.back by the yaw maps screen up/right onto the camera's
                // ground-projected forward/right.
                deltaPosition = Quaternion.AngleAxis(YawAngle, Vector3.back) * deltaPosition;

                CurrentPosition += new Vector3(deltaPosition.x, 0, deltaPosition.y);
            }

            //zoom using mouse scroll wheel
            var deltaPinch = Input.GetAxis("Mouse ScrollWheel") * 30 * Time.deltaTime * CurrentProperties.zoomSpeed;

            if (Mathf.Abs(deltaPinch) > float.Epsilon)
            {
                Reset();

                MovePinch(deltaPinch);
            }
        }

        protected override Vector2 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture)
        {
            // Swipes produce no motion while restoring.
            if (isRestoringPosition)
                return Vector2.zero;

            swipeVectorFromGesture = Quaternion.AngleAxis(YawAngle, Vector3.back) * swipeVectorFromGesture;

            return swipeVectorFromGesture * SwipeSpeed * ZoomLevel;
        }

        protected override float GetSwipeDeceleration()
        {
            return CurrentProperties.swipeDeceleration;
        }

        protected override void MovePinch(float deltaPinch)
        {
            if (isRestoringPosition)
                return;

            // A positive delta lowers the stage, moving the camera closer.
            zoomStage = Mathf.Clamp01(zoomStage - deltaPinch * CurrentProperties.zoomSpeed);

            //do not restore in case user zoom
            StopDeceleration(null);
            // Runs after StopDeceleration so the zoom isn't followed by leftover swipe motion.
            SetZoom(zoomStage);
        }

        protected override void OnDeviceOrientationChanged(DeviceOrientation orientation)
        {
            base.OnDeviceOrientationChanged(orientation);

            //instant update the position according by setting zoom 0
            CurrentPosition = transform.position;
            // A zero delta keeps the stage but reruns SetZoom so zoom limits follow the new
            // aspect; skipped while restoring.
            MovePinch(0);
        }

        private Vector3 ClampPosition(Vector3 position)
        {
            // Clamping is against y = 0; viewAreaYPos is only used for the gizmo outline.
            var nullPlane = new Plane(Vector3.up, 0);
            float distance;
            var ray = new Ray(position, transform.forward);

            // If the forward ray misses the ground, the position is returned unchanged.
            if (nullPlane.Raycast(ray, out distance))
            {
                var intersectPoint = ray.GetPoint(distance);

                var clampedPoint = intersectPoint;
                clampedPoint.x = Mathf.Clamp(clampedPoint.x, viewArea.xMin, viewArea.xMax);
                clampedPoint.z = Mathf.Clamp(clampedPoint.z, viewArea.yMin, viewArea.yMax);

                // Shifts the camera by however much the ground hit was clamped, keeping height and
                // direction; a hit at x = 520 with xMax 500 moves the camera 20 units toward -x.
                position.x -= intersectPoint.x - clampedPoint.x;
                position.z -= intersectPoint.z - clampedPoint.z;
            }

            return position;
        }

        private void SetZoom(float stage)
        {
            stage = Mathf.Clamp01(stage);

            // E.g. ZoomMin 20, ZoomMax 60 and stage 0.5 give a distance of 40.
            var zoom = ZoomMin + (ZoomMax - ZoomMin) * stage;

            zoomFactor = zoom;

            //calculate position based on the current CurrentPosition
            //get the point where the camera direction intersects the ground plane
            //then add the direction vector times zoom to get new position
            var intersectPoint = GetTargetPointOnLocation(transform.position, ZoomDirection);
            // Backs off from the focus point along ZoomDirection, which uses the configured pitch,
            // not the curve pitch set below.
            intersectPoint -= ZoomDirection * zoom;
            CurrentPosition = intersectPoint;


            var pitchAngle = CalculateZoomAngle(stage);

            // Pitch goes to the Camera's transform while keeping its current yaw.
            Camera.transform.rotation = Quaternion.Euler(pitchAngle, Camera.transform.rotation.eulerAngles.y, 0);

            //zoom description simplification
            //instead changing the camera position/height, we simulate zoom using the FOV settings
            //to get more pixel/symmetic zoom, we must adjust the near and far clip planes dynamically
            var fovAngle = CalculateFOVAngle(stage);
            Camera.fieldOfView = fovAngle;

            //get height using View height
            var visibleHeight = ViewAreaHeight / Mathf.Cos((90 - pitchAngle) * Mathf.Deg2Rad);
            // visibleHeight equals ViewAreaHeight / sin(pitch); at pitch 30 and height 10 it is
            // 20, so the planes span distance ±20, with near kept in 1..1000.
            Camera.nearClipPlane = Mathf.Clamp(zoomFactor - visibleHeight, 1, 1000);
            Camera.farClipPlane = zoomFactor + visibleHeight;
        }

        private float CalculateZoomAngle(float stage)
        {
            // The curve value at the stage is the blend factor between the range ends.
            return Mathf.Lerp(CurrentProperties.zoomAngleRange.x, CurrentProperties.zoomAngleRange.y,
                                   CurrentProperties.zoomAngleCurve.Evaluate(stage));
        }

        private float CalculateFOVAngle(float stage)
        {
            return Mathf.Lerp(CurrentProperties.zoomFOVRange.x, CurrentProperties.zoomFOVRange.y,
                                   CurrentProperties.zoomFOVCurve.Evaluate(stage));
        }

        private float CalculateYawAngle(float stage)
        {
            return Mathf.Lerp(CurrentProperties.zoomYawAngleRange.x, CurrentProperties.zoomYawAngleRange.y,
                                   CurrentProperties.zoomYawAngleCurve.Evaluate(stage));
        }

        private Vector3 CalculateCameraPosition(Vector3 worldPosition)
        {
            // The target is flattened to the ground before backing off by the current distance.
            worldPosition.y = 0;
            return worldPosition - Angle * Vector3.forward * zoomFactor;
        }

        private void UpdateCameraViewportAreaPoints()
        {
            for (var i = 0; i < 4; i++)
            {
                //we need to move from point center of camera plane to point where we are looking
                //so calculate the y distance by using the direction vector
                var ray = Camera.ViewportPointToRay(new Vector3(i & 1, i >> 1, 0));

                // Ray parameter that reaches the plane height; x and z follow from it.
                var deltaY = (viewAreaYPos - ray.origin.y) / ray.direction.y;

                var pointX = deltaY * ray.direction.x + ray.origin.x;
                var pointZ = deltaY * ray.direction.z + ray.origin.z;

                viewportAreaPoints[i].x = pointX;
                viewportAreaPoints[i].y = viewAreaYPos;
                viewportAreaPoints[i].z = pointZ;
            }
        }

        private Vector3 GetTargetPointOnLocation(Vector3 origin, Vector3 direction)
        {
            var ray = new Ray(origin, direction);
            var plane = new Plane(Vector3.up, Vector3.zero);
            float hit;

            // A miss falls back to the world origin, which is then clamped.
            var position = plane.Raycast(ray, out hit)
                               ? ray.GetPoint(hit)
                               : Vector3.zero;

            return ClampPosition(position);
        }

        #endregion
    }
}
