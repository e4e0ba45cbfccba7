/*
 * Pans and zooms a tilted perspective camera above the ground plane y = 0. Input comes from keys,
 * scroll wheel, swipes and scripted moves to a target. Zoom is stored as a stage from 0 to 1, and
 * the active configuration properties turn it into a distance back from a ground focus point, a
 * pitch, a yaw and a field of view. Every position write goes through Position, which shifts the
 * camera so its forward ray meets the ground inside scrollRect. Each zoom change also recomputes
 * the near and far clip planes from two horizontal planes.
 */
using System;
using com.elroria.actionRTS.configurations;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.cameras
{
	/// <summary>
	/// <para>Using plane y 0 for abstract calculations and </para>
	/// <para>clipping planes coded in left handed system (normals are towards the camera)</para>
	/// </summary>
	public class StrategyCameraComponent : CameraComponent
	{
		/// <summary>
		/// Supplies the property sets; propertiesIndex picks the active one.
		/// </summary>
		[SerializeField]
		protected StrategyCameraConfiguration config;

		// world in x and z
		[SerializeField]
		protected Rect scrollRect;

		/// <summary>
		/// Offset, in x and z, from the scrollRect origin corner to the point the camera is placed
		/// to look at in Awake.
		/// </summary>
		[SerializeField]
		protected Vector2 defaultTargetPoint;

		/// <summary>
		/// zoomFactor is the distance back from the focus point, zoomStage the 0..1 zoom position,
		/// and lastYawAngle the yaw already applied to the transform. The default clip planes are
		/// the values captured in Awake, and UpdateClipPlanes starts from them.
		/// </summary>
		private int  propertiesIndex;
		private float zoomFactor;
		private float zoomStage;
		private float lastYawAngle;
		private float defaultNearClipPlane;
		private float defaultFarClipPlane;
		/// <summary>
		/// Set by MoveToTargetPosition and cleared by UpdateMovingToTarget once the camera arrives
		/// or the user swipes or zooms.
		/// </summary>
		private bool isMovingToTarget;
		private Vector3 targetPosition;

		/// <summary>
		/// Heights of the horizontal planes that bound the scene: the near clip is pushed out to
		/// the top one and the far clip reaches the bottom one.
		/// </summary>
		[Header("Clip Plane")]
		[SerializeField]
		protected float topClipPlaneDistance = 150.0f;

		[SerializeField]
		protected float bottomClipPlaneDistance = -10.0f;

		/// <summary>
		/// Bounds on the gap between the near and far clip planes; the minimum also applies when no
		/// corner ray reaches the bottom plane.
		/// </summary>
		[SerializeField]
		protected float minClipPlaneDistance = 100.0f;

		[SerializeField]
		protected float maxClipPlaneDistance = 1000.0f;

		/// <summary>
		/// Holds onFinish callbacks; they run only on arrival and are cleared either way.
		/// </summary>
		private readonly UnityEvent onFinishMovingToTargetEvent = new UnityEvent();
		/// <summary>
		/// Reused buffer for the four ground corners drawn in OnDrawGizmosSelected.
		/// </summary>
		private readonly Vector3[] viewportAreaPoints = new Vector3[4];

		public Vector3 Position
		{
			get { return transform.position; }
			// Clamped on write; every move in this class goes through this setter.
			set { transform.position = ClampPosition(value); }
		}

		private Vector3 DefaultTargetPosition
		{
			// Example: scrollRect at (-50, -50) with defaultTargetPoint (50, 50) gives world (0,
			// 0, 0).
			get { return new Vector3(defaultTargetPoint.x + scrollRect.x, 0, defaultTargetPoint.y + scrollRect.y); }
		}

		private StrategyCameraConfiguration.Properties Properties
		{
			// The index goes by ref, so GetProperties may rewrite the stored propertiesIndex.
			get { return config.GetProperties(ref propertiesIndex); }
		}

		private float SwipeSpeed
		{
			// Divided by the aspect-dependent scale factor, as are all the zoom distances below.
			get { return Properties.SwipeSpeed/Properties.GetViewportScaleFactor(Camera.aspect); }
		}

		private float ZoomDefault
		{
			get { return Mathf.Clamp(Properties.ZoomDefault/Properties.GetViewportScaleFactor(Camera.aspect), ZoomMin, ZoomMax); }
		}

		private float ZoomMax
		{
			// The outer limit includes the spring length, so zoom can overshoot ZoomMaxOut and
			// then spring back; ZoomMin does the same past ZoomMaxIn.
			get { return (Properties.ZoomMaxOut + Properties.ZoomMaxOutSpringLength)/Properties.GetViewportScaleFactor(Camera.aspect); }
		}

		private float ZoomMin
		{
			get { return (Properties.ZoomMaxIn - Properties.ZoomMaxInSpringLength)/Properties.GetViewportScaleFactor(Camera.aspect); }
		}

		private float ZoomLevel
		{
			// Pan multiplier: it is 1 at ZoomMin with the stage-1 field of view and grows with
			// distance. Example: zoomFactor 30 and ZoomMin 10 with equal fields of view give 3.
			get { return zoomFactor/ZoomMin*(Camera.fieldOfView/Properties.GetFOVAngle(1f)); }
		}

		private float ZoomYawAngle
		{
			get { return Properties.GetYawAngle(zoomStage); }
		}

		private Vector3 ZoomDirection
		{
			// Fixed-pitch direction used for the distance math; the camera's actual pitch comes
			// from GetPitchAngle in SetZoom.
			get { return Quaternion.Euler(Properties.ZoomFixedPitchAngle, ZoomYawAngle, 0)*Vector3.forward; }
		}

		private float ZoomDefaultStage
		{
			// Example: ZoomMin 10, ZoomMax 50 and ZoomDefault 20 give stage 0.25.
			get { return (ZoomDefault - ZoomMin)/(ZoomMax - ZoomMin); }
		}

		private float ZoomMinSpringStage
		{
			// This is the stage where the distance equals the scaled ZoomMaxIn. Example: a scaled
			// spring length of 4 over a range of 40 gives 0.1, and an outer length of 8 gives a
			// max spring stage of 0.8.
			get { return Properties.ZoomMaxInSpringLength/Properties.GetViewportScaleFactor(Camera.aspect)/(ZoomMax - ZoomMin); }
		}

		private float ZoomMaxSpringStage
		{
			get { return 1f - Properties.ZoomMaxOutSpringLength/Properties.GetViewportScaleFactor(Camera.aspect)/(ZoomMax - ZoomMin); }
		}

		public override void Awake()
		{
			base.Awake();

			// Order matters here. propertiesIndex must be set before any zoom getter reads
			// Properties, and the default clip planes must be captured before SetZoom resets to
			// them. Zoom and yaw must be set before SetAtTargetPosition uses them.
			propertiesIndex = config.DefaultPropertiesIndex;
			zoomFactor = ZoomDefault;
			zoomStage = ZoomDefaultStage;
			defaultNearClipPlane = Camera.nearClipPlane;
			defaultFarClipPlane = Camera.farClipPlane;
			SetZoom(zoomStage);
			// lastYawAngle starts at 0, so this applies the full stage yaw once.
			UpdateYawAngle();
			SetAtTargetPosition(DefaultTargetPosition);
		}

		public override void Start()
		{
			base.Start();
			// Registers with EasyTouch; OnDestroy removes the same camera.
			EasyTouch.AddCamera(Camera, false);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			EasyTouch.RemoveCamera(Camera);
		}

		public override void Update()
		{
			base.Update();

			MoveByEditorInput();
			UpdateMovingToTarget();
			UpdateZooming();
		}

		public void SetScrollRect(Rect rect)
		{
			// Takes effect on the next Position write; the current position is not clamped again
			// here.
			scrollRect = rect;
		}

		public void SetProperties(int index)
		{
			propertiesIndex = index;
			// Rebuilds distance, pitch, field of view and yaw from the new set at the current
			// stage.
			SetZoom(zoomStage);
			UpdateYawAngle();
		}

		public void SetAtTargetPosition(Vector3 worldPosition)
		{
			Position = CalculateCameraPosition(worldPosition);
		}

		public void MoveToTargetPosition(Vector3 worldPosition, UnityAction onFinish)
		{
			targetPosition = CalculateCameraPosition(worldPosition);
			// Calling again before arrival replaces the target but keeps earlier callbacks, which
			// then run or are dropped together.
			onFinishMovingToTargetEvent.AddListener(onFinish);
			isMovingToTarget = true;
		}

		protected void MoveByEditorInput()
		{
			Vector2 delta = Vector2.zero;
			// Keyboard axes pan at 150 units per second scaled by ZoomLevel.
			if (Mathf.Abs(Input.GetAxis("Horizontal")) > float.Epsilon || Mathf.Abs(Input.GetAxis("Vertical")) > float.Epsilon)
			{
				delta.x = Input.GetAxis("Horizontal")*150f*Time.deltaTime*ZoomLevel;
				delta.y = Input.GetAxis("Vertical")*150f*Time.deltaTime*ZoomLevel;
				// Turns the input by the zoom yaw about -z, then maps x,y onto world x,z, so
				// forward input follows the camera heading on the ground.
				delta = Quaternion.AngleAxis(ZoomYawAngle, Vector3.back)*delta;
				Position += new Vector3(delta.x, 0f, delta.y);
			}

			// The scroll wheel is passed to OnPinch as a pinch delta; positive values zoom in.
			float deltaPinch = Input.GetAxis("Mouse ScrollWheel")*30.0f*Time.deltaTime*Properties.ZoomSpeed;
			if (Mathf.Abs(deltaPinch) > float.Epsilon)
			{
				OnPinch(deltaPinch);
			}
		}

		private void UpdateYawAngle()
		{
			float yawAngle = ZoomYawAngle;

			// Rotates only by the change since the last applied yaw, around the ground focus
			// point, so that point stays in view.
			if (Mathf.Abs(lastYawAngle - yawAngle) > float.Epsilon)
			{
				float deltaAngle = yawAngle - lastYawAngle;

				Vector3 focusPoint = GetTargetPointOnLocation(transform.position, transform.forward);
				transform.RotateAround(focusPoint, Vector3.up, deltaAngle);

				lastYawAngle = yawAngle;
			}
		}

		private void UpdateMovingToTarget()
		{
			if (isMovingToTarget)
			{
				// Lerping by deltaTime times damping approaches the target exponentially and lands
				// on it once that product reaches 1.
				Position = Vector3.Lerp(Position, targetPosition, Time.deltaTime*Properties.MoveAtTargetPositionDamping);

				// A swipe or zoom cancels the move, and the callbacks are dropped without being
				// invoked.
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

		private void UpdateZooming()
		{
			// While zooming, overshoot into a spring range is kept and only eased back afterwards.
			if (IsZooming)
			{
				return;
			}

			// Eases the stage toward the nearer spring boundary each frame.
			if (zoomStage < ZoomMinSpringStage)
			{
				zoomStage = Mathf.Lerp(zoomStage, ZoomMinSpringStage, Time.deltaTime*Properties.ZoomSpringStrength);
				SetZoom(zoomStage);
			}
			else if (zoomStage > ZoomMaxSpringStage)
			{
				zoomStage = Mathf.Lerp(zoomStage, ZoomMaxSpringStage, Time.deltaTime*Properties.ZoomSpringStrength);
				SetZoom(zoomStage);
			}
		}

		protected override Vector3 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture)
		{
			// Uses the same yaw turn as keyboard panning, with ZoomLevel scaling the speed by
			// distance.
			swipeVectorFromGesture = Quaternion.AngleAxis(ZoomYawAngle, Vector3.back)*swipeVectorFromGesture;
			return swipeVectorFromGesture*SwipeSpeed*ZoomLevel;
		}

		protected override float GetSwipeDeceleration()
		{
			return Properties.SwipeDeceleration;
		}

		protected override void OnSwipe(Vector3 direction)
		{
			Position -= direction;
		}

		protected override void OnPinch(float deltaPinch)
		{
			// A positive delta lowers the stage and zooms in; Clamp01 stops the stage at the outer
			// ends of the spring ranges.
			zoomStage = Mathf.Clamp01(zoomStage - deltaPinch*Properties.ZoomSpeed);
			StopDeceleration(null);
			SetZoom(zoomStage);
		}

		private void SetZoom(float stage)
		{
			stage = Mathf.Clamp01(stage);
			// Example: stage 0.5 with ZoomMin 10 and ZoomMax 50 places the camera 30 units back
			// from the focus point.
			float zoom = ZoomMin + (ZoomMax - ZoomMin)*stage;

			zoomFactor = zoom;
			// ZoomDirection reads the zoomStage field, not this parameter; each caller here passes
			// zoomStage.
			Vector3 focusPoint = GetTargetPointOnLocation(transform.position, ZoomDirection);

			focusPoint -= ZoomDirection*zoom;
			Position = focusPoint;

			// Pitch follows the stage while the current yaw is kept; UpdateYawAngle handles yaw.
			Camera.transform.rotation = Quaternion.Euler(Properties.GetPitchAngle(stage), Camera.transform.rotation.eulerAngles.y, 0);
			Camera.fieldOfView = Properties.GetFOVAngle(stage);

			// would want to move it lower to be more stable, but it would cut objects entering the frame
			// so better stick to camera position
			UpdateClipPlanes();
		}

		private void UpdateClipPlanes()
		{
			var topClipPlane = new Plane(Vector3.up, new Vector3(0f, topClipPlaneDistance, 0f));
			var bottomClipPlane = new Plane(Vector3.up, new Vector3(0f, bottomClipPlaneDistance, 0f));

			// provide it with self value in case it doesn't gets the results
			float minDistanceToPlane = float.PositiveInfinity;
			Ray topRay = Camera.ViewportPointToRay(new Vector3(0f, 0f)); // just some random point to provide with something
			float maxDistanceToPlane = 0f;
			Ray bottomRay = Camera.ViewportPointToRay(new Vector3(0f, 0f)); // just some random point to provide with something

			// Resets first so the near floor and any missed plane fall back to the captured
			// values.
			Camera.nearClipPlane = defaultNearClipPlane;
			Camera.farClipPlane = defaultFarClipPlane;

			// get view rect coords
			for (int i = 0; i < 4; i++)
			{
				// split indexing into separate values
				Ray ray = Camera.ViewportPointToRay(new Vector3(i & 1, i >> 1, 0));

				// Corners come from i & 1 and i >> 1. The nearest hit on the top plane wins, and a
				// miss returns infinity so it never wins.
				float distanceToPlane = GetDistanceToPlane(ray, topClipPlane, float.PositiveInfinity);
				if (distanceToPlane < minDistanceToPlane)
				{
					minDistanceToPlane = distanceToPlane;
					topRay = ray;
				}

				// The farthest hit on the bottom plane wins, and a miss returns the current
				// maximum so it never raises it.
				distanceToPlane = GetDistanceToPlane(ray, bottomClipPlane, maxDistanceToPlane);
				if (distanceToPlane > maxDistanceToPlane)
				{
					maxDistanceToPlane = distanceToPlane;
					bottomRay = ray;
				}
            }

            Ray viewportCenter = Camera.ViewportPointToRay(new Vector3(0.5f, 0.5f));

			// The cosine turns ray length into depth along the view axis. Example: a hit 200 units
			// out at 30 degrees from centre gives a near clip of about 173.2.
			if (minDistanceToPlane < float.PositiveInfinity)
			{
                float topAngle = Vector3.Angle(viewportCenter.direction, topRay.direction);
				float topCos = Mathf.Cos(topAngle * Mathf.Deg2Rad);
                float tentativeNearClipPlane = topCos * minDistanceToPlane;
				Camera.nearClipPlane = Mathf.Clamp(tentativeNearClipPlane, defaultNearClipPlane, float.PositiveInfinity);
			}

			// If no ray reaches the bottom plane, the maximum stays 0 and the clamp yields near
			// plus minClipPlaneDistance.
			if (maxDistanceToPlane < float.PositiveInfinity)
			{
                float bottomAngle = Vector3.Angle(viewportCenter.direction, bottomRay.direction);
                float bottomCos = Mathf.Cos(bottomAngle * Mathf.Deg2Rad);
                float tentativeFarClipPlane = bottomCos * maxDistanceToPlane;

                Camera.farClipPlane = Mathf.Clamp(tentativeFarClipPlane, Camera.nearClipPlane + minClipPlaneDistance, Camera.nearClipPlane + maxClipPlaneDistance);
			}
		}

        private float GetDistanceToPlane(Ray ray, Plane plane, float defaultValue)
		{
			// no need for closestPoint check as raycast is returning negative value if it does intersect, but not in front of camera
			float distance;
			if (plane.Raycast(ray, out distance))
			{
                return distance;
			}

            return defaultValue;
        }

		private Vector3 ClampPosition(Vector3 position)
		{
			// Example: the forward ray meets the ground at x 120 with scrollRect.xMax 100, so the
			// camera x shifts by -20. If the ray misses the ground, the position is returned
			// unchanged.
			var basePlane = new Plane(Vector3.up, 0f);

			float enter;
		    var ray = new Ray(position, transform.forward);
			if (basePlane.Raycast(ray, out enter))
			{
				var newTarget = ray.GetPoint(enter);
				var newClampTarget = newTarget;
				newClampTarget.x = Mathf.Clamp(newClampTarget.x, scrollRect.xMin, scrollRect.xMax);
				newClampTarget.z = Mathf.Clamp(newClampTarget.z, scrollRect.yMin, scrollRect.yMax);

				position.x -= (newTarget.x - newClampTarget.x);
				position.z -= (newTarget.z - newClampTarget.z);
			}
			return position;
		}

		private Vector3 GetTargetPointOnLocation(Vector3 origin, Vector3 direction)
		{
            var plane = new Plane(Vector3.up, Vector3.zero);
            var ray = new Ray(origin, direction);
            float distance = 0f;
            // Falls back to the world origin when the ray misses the ground, then clamps the
            // point.
            return ClampPosition(plane.Raycast(ray, out distance) ? ray.GetPoint(distance) : Vector3.zero);
		}

		private Vector3 CalculateCameraPosition(Vector3 worldPosition)
		{
			var position = new Vector3(worldPosition.x, worldPosition.y, worldPosition.z);

			// For a raised target, moves forward along the yaw by height over tan(pitch), to where
			// the fixed-pitch sight line through the target meets y = 0. Example: height 10 at 45
			// degrees moves it 10 units.
			if (Math.Abs(position.y) > 0.01)
			{
				var distanceToYalpha = (float) (worldPosition.y/Math.Tan(Properties.ZoomFixedPitchAngle*Mathf.Deg2Rad));
				Vector3 positionOffsetToY = Vector3.forward*distanceToYalpha;
				positionOffsetToY = Quaternion.AngleAxis(ZoomYawAngle, Vector3.up)*positionOffsetToY;

				position += positionOffsetToY;
			}

			position.y = 0;
			// Backs off by zoomFactor, so the zoom must be set before this is called.
			return ClampPosition(position - ZoomDirection*zoomFactor);
		}

		public void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.green;
			// Green marks scrollRect on the ground, cyan the band between the clip heights, and
			// yellow the default target.
			Gizmos.DrawWireCube(new Vector3(scrollRect.center.x, 0f, scrollRect.center.y), new Vector3(scrollRect.width, 0f, scrollRect.height));

			Gizmos.color = Color.cyan;
			Gizmos.DrawWireCube(new Vector3(scrollRect.center.x, (topClipPlaneDistance + bottomClipPlaneDistance)*0.5f, scrollRect.center.y),
				new Vector3(scrollRect.width, (topClipPlaneDistance - bottomClipPlaneDistance), scrollRect.height));

			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(DefaultTargetPosition, 10f);

			var plane = new Plane(Vector3.up, 0f);

			// The footprint uses Camera.main; corners that miss the ground are drawn at its far
			// clip distance.
			Ray viewportTopLeft = Camera.main.ViewportPointToRay(new Vector3(0, 0));
			Ray viewportTopRight = Camera.main.ViewportPointToRay(new Vector3(0, 1));
			Ray viewportBottomRight = Camera.main.ViewportPointToRay(new Vector3(1, 1));
			Ray viewportBottomLeft = Camera.main.ViewportPointToRay(new Vector3(1, 0));

			Ray viewportCenter = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f));

			float maxDistance = Camera.main.farClipPlane;
			float enter;

			if (plane.Raycast(viewportTopLeft, out enter)) viewportAreaPoints[0] = viewportTopLeft.GetPoint(enter);
			else viewportAreaPoints[0] = viewportTopLeft.GetPoint(maxDistance);

			if (plane.Raycast(viewportTopRight, out enter)) viewportAreaPoints[1] = viewportTopRight.GetPoint(enter);
			else viewportAreaPoints[1] = viewportTopRight.GetPoint(maxDistance);

			if (plane.Raycast(viewportBottomRight, out enter)) viewportAreaPoints[2] = viewportBottomRight.GetPoint(enter);
			else viewportAreaPoints[2] = viewportBottomRight.GetPoint(maxDistance);

			if (plane.Raycast(viewportBottomLeft, out enter)) viewportAreaPoints[3] = viewportBottomLeft.GetPoint(enter);
			else viewportAreaPoints[3] = viewportBottomLeft.GetPoint(maxDistance);

			Gizmos.color = Color.red;
			Gizmos.DrawLine(viewportAreaPoints[0], viewportAreaPoints[1]);
			Gizmos.DrawLine(viewportAreaPoints[1], viewportAreaPoints[2]);
			Gizmos.DrawLine(viewportAreaPoints[2], viewportAreaPoints[3]);
			Gizmos.DrawLine(viewportAreaPoints[3], viewportAreaPoints[0]);

			if (plane.Raycast(viewportCenter, out enter))
			{
				Vector3 centerPoint = viewportCenter.GetPoint(enter);
				Gizmos.DrawSphere(centerPoint, 1f);
				
				Gizmos.DrawLine(transform.position, centerPoint);
			}
		}
	}
}
