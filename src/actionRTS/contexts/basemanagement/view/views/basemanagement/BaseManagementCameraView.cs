/*
 * Drives a perspective camera over a base whose ground is the plane y = 0, keeping it panned
 * inside a ground rectangle, zoomed along a fixed-pitch direction and with clip planes fitted to a
 * band of heights. Keyboard panning, swipes and jumps all end in the Position setter, which shifts
 * the camera so the ground point it looks at stays inside scrollRect. Zoom is held as a stage from
 * 0 (closest) to 1 (farthest). SetZoom turns the stage into a distance, pitch, field of view and
 * clip planes, and UpdateZooming springs the stage back out of the overshoot bands each frame.
 * Every tuning value comes from the selected configuration entry, so Awake must set
 * propertiesIndex before any derived property is read.
 */
using System;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.configurations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement
{
    [AddComponentMenu("ActionRTS/Base Management/Base Management Camera")]
    public class BaseManagementCameraView : CameraComponent
    {
        #region inspector fields

        /// <summary>
        /// Source of every tuning value, read through Properties, so it must be assigned before
        /// Awake runs.
        /// </summary>
        [SerializeField]
        protected BaseManagementCameraConfiguration config = null;

        /// <summary>
        /// Allowed ground area: the rect's x and y map to world X and Z, and ClampPosition keeps
        /// the camera's looked-at ground point inside it.
        /// </summary>
        [SerializeField]
        protected Rect scrollRect;

        /// <summary>
        /// Initial look-at point, given relative to scrollRect's origin (see
        /// DefaultTargetPosition).
        /// </summary>
        [SerializeField]
        protected Vector2 defaultTargetPoint;

        /// <summary>
        /// World heights that bound the scenery: UpdateClipPlanes fits the near plane to the top
        /// height and the far plane to the bottom height.
        /// </summary>
        [Header("Clip Plane")]
        [SerializeField]
        protected float topClipPlaneDistance = 150f;

        [SerializeField]
        protected float bottomClipPlaneDistance = -10f;

        /// <summary>
        /// Lower and upper limits on the gap between the near and far clip planes.
        /// </summary>
        [SerializeField]
        protected float minClipPlaneDistance = 100f;

        [SerializeField]
        protected float maxClipPlaneDistance = 1000f;

        #endregion

        /// <summary>
        /// Listeners waiting for the current MoveToTargetPosition to arrive; cleared whenever a
        /// move ends.
        /// </summary>
        private readonly UnityEvent onFinishMovingToTargetEvent = new UnityEvent();
        /// <summary>
        /// Corner buffer reused by OnDrawGizmosSelected for the ground footprint of the view.
        /// </summary>
        private readonly Vector3[] viewportAreaPoints = new Vector3[4];

        /// <summary>
        /// Index into the configuration's property sets, passed by ref to GetProperties on every
        /// read.
        /// </summary>
        private int propertiesIndex;

        /// <summary>
        /// Current distance from the camera back to its looked-at ground point along ZoomDirection,
        /// between ZoomMin and ZoomMax.
        /// </summary>
        private float zoomFactor;
        /// <summary>
        /// Normalized zoom, 0 at ZoomMin and 1 at ZoomMax; input and springs change it, and SetZoom
        /// derives everything else from it.
        /// </summary>
        private float zoomStage;
        /// <summary>
        /// Yaw already applied to the transform, so UpdateYawAngle rotates only by the difference.
        /// It starts at 0.
        /// </summary>
        private float lastYawAngle;

        /// <summary>
        /// Camera clip planes as they were before any zoom; UpdateClipPlanes resets to these before
        /// refitting.
        /// </summary>
        private float defaultNearClipPlane;
        private float defaultFarClipPlane;

        private bool isMovingToTarget;
        private Vector3 targetPosition;

        #region properties

        /// <summary>
        /// Setting goes through ClampPosition, so every pan, zoom and jump lands with its looked-at
        /// ground point inside scrollRect. Reading returns the raw transform position.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return this.transform.position;
            }

            set
            {
                this.transform.position = this.ClampPosition(value);
            }
        }

        /// <summary>
        /// Example: scrollRect at (-500, -300) with defaultTargetPoint (500, 300) gives world (0,
        /// 0, 0).
        /// </summary>
        private Vector3 DefaultTargetPosition
        {
            get
            {
                return new Vector3(defaultTargetPoint.x + scrollRect.x, 0, defaultTargetPoint.y + scrollRect.y);
            }
        }

        /// <summary>
        /// Looked up on every access. The index is passed by ref, so GetProperties can change
        /// propertiesIndex.
        /// </summary>
        private BaseManagementCameraConfiguration.Properties Properties
        {
            get
            {
                return config.GetProperties(ref propertiesIndex);
            }
        }

        /// <summary>
        /// The configured swipe speed divided by the viewport scale factor the properties return
        /// for the camera's aspect ratio; all the zoom distances below are scaled the same way.
        /// </summary>
        private float SwipeSpeed
        {
            get
            {
                return Properties.SwipeSpeed / Properties.GetViewportScaleFactor(Camera.aspect);
            }
        }

        private float ZoomDefault
        {
            get
            {
                return Mathf.Clamp(Properties.ZoomDefault / Properties.GetViewportScaleFactor(Camera.aspect), this.ZoomMin, this.ZoomMax);
            }
        }

        /// <summary>
        /// The farthest distance includes the outward spring length, so the stage can overshoot the
        /// configured maximum before UpdateZooming pulls it back. Example: ZoomMaxOut 400, spring
        /// 40 and scale 1 give 440.
        /// </summary>
        private float ZoomMax
        {
            get
            {
                return (Properties.ZoomMaxOut + Properties.ZoomMaxOutSpringLength) / Properties.GetViewportScaleFactor(Camera.aspect);
            }
        }
        /// <summary>
        /// The closest distance, reduced by the inward spring length. Example: ZoomMaxIn 100,
        /// spring 20 and scale 1 give 80.
        /// </summary>
        private float ZoomMin
        {
            get
            {
                return (Properties.ZoomMaxIn - Properties.ZoomMaxInSpringLength) / Properties.GetViewportScaleFactor(Camera.aspect);
            }
        }

        /// <summary>
        /// Pan multiplier that grows with distance and field of view. Example: zoomFactor 160 over
        /// ZoomMin 80, with the current FOV equal to the stage-1 FOV, gives 2, so input pans twice
        /// as far.
        /// </summary>
        private float ZoomLevel
        {
            get
            {
                return (zoomFactor / ZoomMin) * (Camera.fieldOfView / Properties.GetFOVAngle(1.0f));
            }
        }

        private float ZoomYawAngle
        {
            get
            {
                return Properties.GetYawAngle(zoomStage);
            }
        }

        /// <summary>
        /// Uses the fixed configured pitch with the stage's yaw. Camera placement always uses this
        /// direction, even though SetZoom gives the camera itself a stage-dependent pitch.
        /// </summary>
        private Vector3 ZoomDirection
        {
            get
            {
                return Quaternion.Euler(Properties.ZoomFixedPitchAngle, ZoomYawAngle, 0) * Vector3.forward;
            }
        }

        /// <summary>
        /// The stage at which SetZoom yields ZoomDefault. With the numbers above and a default of
        /// 200: (200 - 80) / 360 ≈ 0.33.
        /// </summary>
        private float ZoomDefaultStage
        {
            get
            {
                return (ZoomDefault - ZoomMin) / (ZoomMax - ZoomMin);
            }
        }

        /// <summary>
        /// The stage whose distance is exactly ZoomMaxIn: 20 / 360 ≈ 0.056 with the numbers above.
        /// Stages below it form the inward overshoot band.
        /// </summary>
        private float ZoomMinSpringStage
        {
            get
            {
                return Properties.ZoomMaxInSpringLength / Properties.GetViewportScaleFactor(Camera.aspect) / (ZoomMax - ZoomMin);
            }
        }

        /// <summary>
        /// The stage whose distance is exactly ZoomMaxOut: 1 - 40 / 360 ≈ 0.889 with the numbers
        /// above. Stages beyond it form the outward overshoot band.
        /// </summary>
        private float ZoomMaxSpringStage
        {
            get
            {
                return 1f - (Properties.ZoomMaxOutSpringLength / Properties.GetViewportScaleFactor(Camera.aspect)) / (ZoomMax - ZoomMin);
            }
        }

        #endregion properties
        
        #region Unity API

        public override void Awake()
        {
            base.Awake();

            // Must come first, because every derived property reads Properties.
            propertiesIndex = config.DefaultPropertiesIndex;

            // Stage and factor start consistent; SetAtTargetPosition below depends on zoomFactor.
            zoomFactor = ZoomDefault;
            zoomStage = ZoomDefaultStage;

            // Captured before SetZoom, whose clip-plane refit starts from these values.
            defaultNearClipPlane = this.Camera.nearClipPlane;
            defaultFarClipPlane = this.Camera.farClipPlane;

            // Applies distance, pitch, FOV and clip planes, then rotates to the stage's yaw
            // starting from lastYawAngle 0, and only then places the camera, because
            // CalculateCameraPosition depends on both the yaw and zoomFactor.
            this.SetZoom(zoomStage);
            this.UpdateYawAngle();
            this.SetAtTargetPosition(DefaultTargetPosition);
        }

        public override void Start()
        {
            base.Start();

            //Due to script execution order Start() gets called not in the game start but after .Initialize() was called
            //So we have to Add the Camera to EasyTouch manually
            EasyTouch.AddCamera(this.Camera, false);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Undoes the camera registration made in Start.
            EasyTouch.RemoveCamera(this.Camera);
        }

        public override void Update()
        {
            base.Update();

            // Per frame: keyboard and scroll input, then easing toward a target, then the zoom
            // spring-back.
            this.MoveByEditorInput();

            this.UpdateMovingToTarget();
            this.UpdateZooming();
        }
        #endregion Unity API

        /// <summary>
        /// Switches to another property set and reapplies the current stage, so distance, pitch,
        /// FOV and yaw follow the new values while the stage stays the same.
        /// </summary>
        public void SetProperties(int index)
        {
            propertiesIndex = index;

            this.SetZoom(zoomStage);
            this.UpdateYawAngle();
        }

        /// <summary>
        /// Jumps immediately, keeping the current zoom distance and yaw.
        /// </summary>
        public void SetAtTargetPosition(Vector3 worldPosition)
        {
            this.Position = this.CalculateCameraPosition(worldPosition);
        }

        /// <summary>
        /// Stops base-class deceleration and zooming so they do not fight the easing. onFinish runs
        /// only if the camera arrives. Listeners from earlier unfinished calls stay registered
        /// until the move ends and then fire together.
        /// </summary>
        public void MoveToTargetPosition(Vector3 worldPosition, UnityAction onFinish)
        {
            this.StopDeceleration();
            this.CancelZooming();

            targetPosition = this.CalculateCameraPosition(worldPosition);
            onFinishMovingToTargetEvent.AddListener(onFinish);
            isMovingToTarget = true;
        }

        protected void MoveByEditorInput()
        {
            Vector2 direction = Vector2.zero;
            if (Mathf.Abs(Input.GetAxis("Horizontal")) > float.Epsilon || Mathf.Abs(Input.GetAxis("Vertical")) > float.Epsilon)
            {
                // The pan step scales with ZoomLevel, so a keypress covers more ground when zoomed
                // out; Time.deltaTime makes it frame-rate independent.
                direction.x = Input.GetAxis("Horizontal") * 150 * Time.deltaTime * ZoomLevel;
                direction.y = Input.GetAxis("Vertical") * 150 * Time.deltaTime * ZoomLevel;

                // Rotates the input by the camera yaw so that up pans along the camera's heading;
                // the 2D y component then becomes world Z.
                direction = Quaternion.AngleAxis(ZoomYawAngle, Vector3.back) * direction;

                Position = Position + new Vector3(direction.x, 0, direction.y);
            }

            // The scroll wheel goes through OnPinch like a touch pinch; positive wheel values
            // lower the stage, zooming in.
            float deltaPinch = Input.GetAxis("Mouse ScrollWheel") * 30f * Time.deltaTime * Properties.ZoomSpeed;
            if (Mathf.Abs(deltaPinch) > float.Epsilon)
            {
                this.OnPinch(deltaPinch);
            }
        }

        /// <summary>
        /// Orbits the camera around the ground point it looks at by the change in configured yaw,
        /// keeping that point centered.
        /// </summary>
        private void UpdateYawAngle()
        {
            float targetYawAngle = ZoomYawAngle;
            if (Mathf.Abs(lastYawAngle - targetYawAngle) > float.Epsilon)
            {
                float deltaYawAngle = (targetYawAngle - lastYawAngle);

                Vector3 targetPoint = this.GetTargetPointOnLocation(transform.position, transform.forward);
                transform.RotateAround(targetPoint, Vector3.up, deltaYawAngle);

                lastYawAngle = targetYawAngle;
            }
        }

        private void UpdateMovingToTarget()
        {
            if (isMovingToTarget)
            {
                // Exponential easing: each frame covers a fraction deltaTime × damping of the
                // remaining distance.
                Position = Vector3.Lerp(Position, targetPosition, Time.deltaTime * Properties.MoveAtTargetPositionDamping);

                // A swipe or zoom in progress cancels the move without calling listeners, while
                // arrival within tolerance calls them. Listeners are removed in both cases.
                if (isSwiping || IsZooming || Vector3.Distance(Position, targetPosition) < Properties.MoveAtTargetPositionTolerance)
                {
                    isMovingToTarget = false;
                    if (!isSwiping && !IsZooming)
                    {
                        onFinishMovingToTargetEvent.Invoke();
                    }
                    onFinishMovingToTargetEvent.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// Spring-back runs only when no zoom gesture is active. It eases the stage toward the
        /// nearest edge of the allowed band; for example, a stage of 0.95 moves toward 0.889.
        /// </summary>
        private void UpdateZooming()
        {
            if (this.IsZooming)
            {
                return;
            }

            if (zoomStage < ZoomMinSpringStage)
            {
                zoomStage = Mathf.Lerp(zoomStage, ZoomMinSpringStage, Time.deltaTime * Properties.ZoomSpringStrength);
                this.SetZoom(zoomStage);
            }
            else if (zoomStage > ZoomMaxSpringStage)
            {
                zoomStage = Mathf.Lerp(zoomStage, ZoomMaxSpringStage, Time.deltaTime * Properties.ZoomSpringStrength);
                this.SetZoom(zoomStage);
            }
        }

        protected override Vector3 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture)
        {
            // Same yaw rotation as keyboard panning, then scaled by swipe speed and ZoomLevel.
            swipeVectorFromGesture = Quaternion.AngleAxis(ZoomYawAngle, Vector3.back) * swipeVectorFromGesture;

            return swipeVectorFromGesture * SwipeSpeed * ZoomLevel;
        }

        protected override float GetSwipeDeceleration()
        {
            return Properties.SwipeDeceleration;
        }

        protected override void OnSwipe(Vector3 direction)
        {
            // Subtracts so that the ground follows the finger.
            Position = Position - direction;
        }

        protected override void OnPinch(float deltaPinch)
        {
            // A positive pinch lowers the stage, moving closer. The result is clamped to [0, 1], a
            // range that includes the overshoot bands UpdateZooming later pulls back from.
            zoomStage = Mathf.Clamp01(zoomStage - (deltaPinch * Properties.ZoomSpeed));
            this.StopDeceleration();
            this.SetZoom(zoomStage);
        }

        /// <summary>
        /// Maps the stage linearly to a distance, finds the ground point currently looked at along
        /// ZoomDirection, and backs off from it by that distance. It then sets the pitch from the
        /// stage while keeping the yaw, sets the FOV from the stage, and refits the clip planes.
        /// Example: stage 0.5 with ZoomMin 80 and ZoomMax 440 gives 260.
        /// </summary>
        private void SetZoom(float stage)
        {
            stage = Mathf.Clamp01(stage);
            float zoom = ZoomMin + (ZoomMax - ZoomMin) * stage;
            zoomFactor = zoom;

            Vector3 targetPos = this.GetTargetPointOnLocation(transform.position, this.ZoomDirection);
            targetPos -= this.ZoomDirection * zoom;
            this.Position = targetPos;

            this.Camera.transform.rotation = Quaternion.Euler(Properties.GetPitchAngle(stage), this.Camera.transform.rotation.eulerAngles.y, 0);

            this.Camera.fieldOfView = Properties.GetFOVAngle(stage);

            this.UpdateClipPlanes();
        }

        /// <summary>
        /// Casts rays through the four viewport corners. The shortest hit on the top plane sets the
        /// near plane and the longest hit on the bottom plane sets the far plane. A ray length
        /// becomes view depth when multiplied by the cosine of its angle to the center ray; for
        /// example, 200 at 30° gives about 173.
        /// </summary>
        private void UpdateClipPlanes()
        {
            Plane topPlane = new Plane(Vector3.up, new Vector3(0, topClipPlaneDistance, 0));
            Plane bottomPlane = new Plane(Vector3.up, new Vector3(0, bottomClipPlaneDistance, 0));

            float topDistance = Mathf.Infinity;
            Ray nearestRay = Camera.ViewportPointToRay(new Vector3(0, 0));

            float bottomDistance = 0;
            Ray farestRay = Camera.ViewportPointToRay(new Vector3(0, 0));

            // Start from the defaults, so a plane that no corner ray hits leaves a usable value.
            this.Camera.nearClipPlane = this.defaultNearClipPlane;
            this.Camera.farClipPlane = this.defaultFarClipPlane;

            for (int i = 0; i < 4; ++i)
            {
                // i = 0..3 yields the corners (0,0), (1,0), (0,1) and (1,1).
                Vector3 viewportPoint = new Vector3(i & 1, i >> 1, 0);
                Ray ray = Camera.ViewportPointToRay(viewportPoint);

                float distance = this.GetDistanceToPlane(ray, topPlane, Mathf.Infinity);
                if (distance < topDistance)
                {
                    topDistance = distance;
                    nearestRay = ray;
                }

                distance = this.GetDistanceToPlane(ray, bottomPlane, 0);
                if (distance > bottomDistance)
                {
                    bottomDistance = distance;
                    farestRay = ray;
                }
            }

            Ray centerRay = Camera.ViewportPointToRay(new Vector3(0.5f, 0.5f));

            if (topDistance < Mathf.Infinity)
            {
                float angle = Vector3.Angle(centerRay.direction, nearestRay.direction);
                float rangle = Mathf.Cos(angle * Mathf.Deg2Rad);
                float depth = rangle * topDistance;

                // Never nearer than the default near plane. If no corner ray hits the top plane in
                // front of the camera, the near plane stays at its default.
                Camera.nearClipPlane = Mathf.Clamp(depth, defaultNearClipPlane, Mathf.Infinity);
            }

            if (bottomDistance < Mathf.Infinity)
            {
                float angle = Vector3.Angle(centerRay.direction, farestRay.direction);
                float rangle = Mathf.Cos(angle * Mathf.Deg2Rad);
                float depth = rangle * bottomDistance;

                // Keeps the far plane between minClipPlaneDistance and maxClipPlaneDistance beyond
                // the near plane.
                Camera.farClipPlane = Mathf.Clamp(depth, this.Camera.nearClipPlane + minClipPlaneDistance, this.Camera.nearClipPlane + maxClipPlaneDistance);
            }
        }

        /// <summary>
        /// Returns defaultValue when Plane.Raycast reports no hit, so callers can treat a miss as
        /// infinitely far or as zero.
        /// </summary>
        private float GetDistanceToPlane(Ray ray, Plane plane, float defaultValue)
        {
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                return distance;
            }

            return defaultValue;
        }

        /// <summary>
        /// Shifts a camera position horizontally so that the ground point it sees along the current
        /// forward direction lies within scrollRect. Example: a ground hit at x 120 with xMax 100
        /// moves the position 20 back along X. If the ray misses the ground plane, the position is
        /// returned unchanged.
        /// </summary>
        private Vector3 ClampPosition(Vector3 position)
        {
            Plane groundPlane = new Plane(Vector3.up, 0);
            float distance;
            Ray positionToGroundRay = new Ray(position, this.transform.forward);
            if (groundPlane.Raycast(positionToGroundRay, out distance))
            {
                Vector3 groundPoint = positionToGroundRay.GetPoint(distance);
                Vector3 clampedPoint = groundPoint;

                clampedPoint.x = Mathf.Clamp(clampedPoint.x, scrollRect.xMin, scrollRect.xMax);
                clampedPoint.z = Mathf.Clamp(clampedPoint.z, scrollRect.yMin, scrollRect.yMax);
                position.x -= groundPoint.x - clampedPoint.x;
                position.z -= groundPoint.z - clampedPoint.z;
            }

            return position;
        }

        /// <summary>
        /// The ground point seen from origin along direction, clamped to scrollRect; when the ray
        /// misses, the clamped world origin is used.
        /// </summary>
        private Vector3 GetTargetPointOnLocation(Vector3 origin, Vector3 direction)
        {
            Ray ray = new Ray(origin, direction);
            Plane groundplane = new Plane(Vector3.up, Vector3.zero);

            float distance;

            return this.ClampPosition((groundplane.Raycast(ray, out distance)) ? ray.GetPoint(distance) : Vector3.zero);
        }

        /// <summary>
        /// Turns a world point into a camera position that looks at it at the current zoom. A
        /// raised point is first moved along the camera yaw by y / tan(fixed pitch), to where the
        /// fixed-pitch sight line meets the ground; for example, height 10 at 45° shifts it 10
        /// units. The camera then backs off along ZoomDirection by zoomFactor.
        /// </summary>
        private Vector3 CalculateCameraPosition(Vector3 worldPosition)
        {
            Vector3 targetPosition = new Vector3(worldPosition.x, worldPosition.y, worldPosition.z);
            if (Math.Abs(targetPosition.y) > 0.01)
            {
                float distance = worldPosition.y / (float)Math.Tan(Properties.ZoomFixedPitchAngle * Mathf.Deg2Rad);
                Vector3 pitchOffset = Vector3.forward * distance;
                pitchOffset = Quaternion.AngleAxis(ZoomYawAngle, Vector3.up) * pitchOffset;
                targetPosition += pitchOffset;
            }

            targetPosition.y = 0;

            return this.ClampPosition(targetPosition - this.ZoomDirection * zoomFactor);
        }

        /// <summary>
        /// Editor visualization: the scroll area in green on the ground, a cyan box spanning the
        /// clip heights, the default target in yellow, and in red the ground footprint and center
        /// of the main camera's view.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(new Vector3(scrollRect.center.x, 0f, scrollRect.center.y), new Vector3(scrollRect.width, 0f, scrollRect.height));

            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(new Vector3(scrollRect.center.x, (topClipPlaneDistance + bottomClipPlaneDistance) * 0.5f, scrollRect.center.y), new Vector3(scrollRect.width, topClipPlaneDistance - bottomClipPlaneDistance, scrollRect.height));

            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(this.DefaultTargetPosition, 10);
            
            Plane groundPlane = new Plane(Vector3.up, 0);

            Ray botomLeft = Camera.main.ViewportPointToRay(new Vector3(0, 0));
            Ray topLeft = Camera.main.ViewportPointToRay(new Vector3(0, 1));
            Ray topRight = Camera.main.ViewportPointToRay(new Vector3(1, 1));
            Ray botomRight = Camera.main.ViewportPointToRay(new Vector3(1, 0));

            Ray center = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f));

            float far = Camera.main.farClipPlane;

            float distance;
            // A corner ray that misses the ground ends at the far clip distance instead.
            if (groundPlane.Raycast(botomLeft, out distance))
            {
                viewportAreaPoints[0] = botomLeft.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[0] = botomLeft.GetPoint(far);
            }
            if (groundPlane.Raycast(topLeft, out distance))
            {
                viewportAreaPoints[1] = topLeft.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[1] = topLeft.GetPoint(far);
            }

            if (groundPlane.Raycast(topRight, out distance))
            {
                viewportAreaPoints[2] = topRight.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[2] = topRight.GetPoint(far);
            }

            if (groundPlane.Raycast(botomRight, out distance))
            {
                viewportAreaPoints[3] = botomRight.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[3] = botomRight.GetPoint(far);
            }

            // Corners are stored bottom-left, top-left, top-right, bottom-right, so consecutive
            // lines close the outline.
            Gizmos.color = Color.red;
            Gizmos.DrawLine(viewportAreaPoints[0], viewportAreaPoints[1]);
            Gizmos.DrawLine(viewportAreaPoints[1], viewportAreaPoints[2]);
            Gizmos.DrawLine(viewportAreaPoints[2], viewportAreaPoints[3]);
            Gizmos.DrawLine(viewportAreaPoints[3], viewportAreaPoints[0]);

            if (groundPlane.Raycast(center, out distance))
            {
                Vector3 point = center.GetPoint(distance);
                Gizmos.DrawSphere(point, 1f);
                Gizmos.DrawLine(this.transform.position, point);
            }
        }
    }
}
