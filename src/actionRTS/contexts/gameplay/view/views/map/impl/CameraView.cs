/*
 * Base for a camera moved by touch gestures. Init registers swipe, drag, touch and pinch handlers
 * with the input manager; the handlers set a per-frame offset, and Update subtracts it from the
 * position and decays it until it snaps to zero. Swipe and drag share handlers, and releasing a
 * swipe with no pending motion launches a fling from the last adjusted swipe direction. Subclasses
 * supply speed through CalculateSwipeSpeed, decay through GetSwipeDeceleration and zoom through
 * MovePinch, whose base versions return zero, return 1 and do nothing. Update also watches the
 * device orientation and the camera aspect.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public abstract class CameraView : MonoBehaviourBase
    {
        /// <summary>
        /// Each OnSwipe scales the stored fling direction by this, so it weakens slightly while the
        /// finger keeps moving.
        /// </summary>
        private const float SwipeAdjustmentFactor = 0.9f;

        /// <summary>
        /// Offset subtracted from the position each frame; zero means the camera is at rest.
        /// </summary>
        protected Vector3 SwipeMovementDirection;

        /// <summary>
        /// Last nonzero swipe move, scaled by SwipeAdjustmentFactor, used as the fling when a swipe
        /// ends.
        /// </summary>
        protected Vector3 AdjustedDecelerationDirection;
        public Camera Camera { get; protected set; }

        protected IInputManager inputManager;
        private bool isSwiping;
        private bool isZooming;
        protected DeviceOrientation currentDeviceOrientation = DeviceOrientation.LandscapeLeft;
        private float cameraLastAspect;

        protected virtual Vector3 CurrentPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public bool IsDecelerating { get { return this.SwipeMovementDirection != Vector3.zero; } }

        public bool IsMoving
        {
            get { return isSwiping || isZooming; }
        }

        public override void Awake()
        {
            base.Awake();
            Camera = GetSafeComponent<Camera>();
            cameraLastAspect = Camera.aspect;
        }

        protected void OnDestroy()
        {
            inputManager = null;
        }

        public override void Update()
        {
            base.Update();
            CheckDeviceOrientation();

            MoveBySwipe();
        }

        private void CheckDeviceOrientation()
        {
            // An aspect change alone, as on a window resize, also runs the handler with the
            // orientation unchanged.
            var needToUpdateAspect = Mathf.Abs(cameraLastAspect - Camera.aspect) > float.Epsilon;

            if (currentDeviceOrientation != Input.deviceOrientation || needToUpdateAspect)
            {
                cameraLastAspect = Camera.aspect;
                OnDeviceOrientationChanged(Input.deviceOrientation); // alternatively check for aspect ratio not change.
            }
        }

        protected virtual void OnDeviceOrientationChanged(DeviceOrientation orientation)
        {
            currentDeviceOrientation = Input.deviceOrientation;
        }
        protected Vector2 ToResolutionIndependent(Vector2 direction)
        {
            // Both axes end in units of screen height when the camera fills the screen: on 1920 by
            // 1080, 192 pixels in x becomes 192 / 1920 * 1.78, about 0.18, and 108 pixels in y
            // becomes 0.1.
            return new Vector2(direction.x / Screen.width * Camera.aspect, direction.y / Screen.height);
        }

        protected float ToResolutionIndependent(float pinchDelta)
        {
            // Dividing by height and then by aspect gives pixels over screen width on a
            // full-screen camera, so 192 pixels on 1920 by 1080 becomes 0.1.
            return pinchDelta / Screen.height / Camera.aspect;
        }

        protected virtual void MoveByEditorInput() { }

        protected virtual void MoveBySwipe()
        {
            if (isZooming)
            {
                // A pinch cancels any fling, so zoom and pan never run together.
                StopDeceleration(null);
                return;
            }

            CurrentPosition -= SwipeMovementDirection;
            // A factor below 1 shrinks the offset every frame; 0.9 turns 0.5 into 0.45.
            this.SwipeMovementDirection = SwipeMovementDirection * this.GetSwipeDeceleration();

            // Truncating ten times each axis snaps motion to zero once x and z are both below 0.1
            // in size: 0.09 gives 0.9, which casts to 0.
            var xRounded = (int)(10 * this.SwipeMovementDirection.x);
            var zRounded = (int)(10 * this.SwipeMovementDirection.z);

            if (xRounded == 0 && zRounded == 0)
            {
                this.SwipeMovementDirection = Vector3.zero;
            }
        }

        public void Init(IInputManager input)
        {
            var actionSet = ActionSet.CameraControlDefault;

            this.inputManager = input;
            this.inputManager.AddAction(actionSet, Touches.TouchStart, OnTouchStart);
            this.inputManager.AddAction(actionSet, Touches.TouchStart, OnTouchEnd);

            this.inputManager.AddAction(actionSet, Touches.SwipeStart, OnSwipeStart);
            this.inputManager.AddAction(actionSet, Touches.Swipe, OnSwipe);
            this.inputManager.AddAction(actionSet, Touches.SwipeEnd, OnSwipeEnd);

            this.inputManager.AddAction(actionSet, Touches.DragStart, OnSwipeStart);
            this.inputManager.AddAction(actionSet, Touches.Drag, OnSwipe);
            this.inputManager.AddAction(actionSet, Touches.DragEnd, OnSwipeEnd);


            this.inputManager.AddAction(actionSet, Touches.Pinch, OnPinch);
            this.inputManager.AddAction(actionSet, Touches.PinchEnd, OnPinchEnd);

            this.inputManager.SetDirty();
        }

        protected virtual void OnTouchStart(Gesture gesture)
        {
            this.StopDeceleration(gesture);
        }

        protected virtual void OnTouchEnd(Gesture gesture)
        {
            this.isZooming = false;
        }

        protected virtual void OnSwipeStart(Gesture obj)
        {
            this.isSwiping = true;
            this.StopDeceleration(null);
        }

        protected virtual void OnSwipeEnd(Gesture gesture)
        {
            this.isSwiping = false;
            // A fling starts only if no motion is pending; otherwise the current offset keeps
            // decaying.
            if (this.SwipeMovementDirection == Vector3.zero)
            {
                this.SwipeMovementDirection = this.AdjustedDecelerationDirection;
            }
        }

        protected void StopDeceleration(Gesture gesture)
        {
            this.SwipeMovementDirection = this.AdjustedDecelerationDirection = Vector3.zero;
            this.isSwiping = false;
        }

        protected virtual void OnSwipe(Gesture gesture)
        {
            this.isSwiping = true;

            var swipeDelta = this.ToResolutionIndependent(gesture.swipeVector);

            if (gesture.touchCount == 2) // Slow down if two fingers are swiping
            {
                swipeDelta = swipeDelta * 0.5f;
            }

            swipeDelta = this.CalculateSwipeSpeed(swipeDelta);

            Vector3 move = new Vector3(swipeDelta.x, 0, swipeDelta.y);

            // A zero move keeps the previous fling direction, which still shrinks by
            // SwipeAdjustmentFactor below.
            if (move != Vector3.zero)
            {
                this.AdjustedDecelerationDirection = move;
            }

            this.AdjustedDecelerationDirection = this.AdjustedDecelerationDirection * SwipeAdjustmentFactor;
            this.SwipeMovementDirection = move;
        }


        protected virtual Vector2 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture)
        {
            return new Vector2(0, 0);
        }

        protected virtual float GetSwipeDeceleration()
        {
            return 1;
        }

        protected virtual void OnPinch(Gesture gesture)
        {
            this.isZooming = true;
            this.MovePinch(ToResolutionIndependent(gesture.deltaPinch));
        }

        protected virtual void OnPinchEnd(Gesture obj)
        {
            this.isZooming = false;
        }

        protected virtual void MovePinch(float deltaPinch)
        {

        }

    }
}
