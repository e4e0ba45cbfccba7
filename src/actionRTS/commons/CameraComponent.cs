using System;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using UnityEngine;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// Base of the scene cameras: takes swipe and pinch gestures from the input manager and turns
    /// them into camera moves. A swipe moves the camera by the subclass's swipe speed; after the
    /// finger lifts, the last swipe velocity keeps moving the camera and slows down by the
    /// subclass's deceleration (units per second squared) until it stops.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public abstract class CameraComponent : MonoBehaviourBase
    {
        private Camera cachedCamera;
        private IInputManager inputManager;
        private ActionSet inputActionSet;
        private Vector3 swipeVelocity;
        private bool isDecelerating;

        protected bool isSwiping;

        public Camera Camera
        {
            get
            {
                if (cachedCamera == null)
                {
                    cachedCamera = GetComponent<Camera>();
                }

                return cachedCamera;
            }
        }

        public bool IsZooming { get; private set; }

        public bool IsSwiping
        {
            get { return isSwiping; }
        }

        public bool IsDecelerating
        {
            get { return isDecelerating; }
        }

        /// <summary>
        /// Starts listening to the camera gestures of the given action set; a second call moves the
        /// listeners to the new input.
        /// </summary>
        public void InitTouchInput(IInputManager input, ActionSet actionSet)
        {
            RemoveTouchInput();
            inputManager = input;
            inputActionSet = actionSet;
            if (inputManager == null)
            {
                return;
            }

            inputManager.AddAction(inputActionSet, Touches.SwipeStart, OnSwipeStartGesture);
            inputManager.AddAction(inputActionSet, Touches.Swipe, OnSwipeGesture);
            inputManager.AddAction(inputActionSet, Touches.SwipeEnd, OnSwipeEndGesture);
            inputManager.AddAction(inputActionSet, Touches.Pinch, OnPinchGesture);
            inputManager.AddAction(inputActionSet, Touches.PinchEnd, OnPinchEndGesture);
            inputManager.AddAction(inputActionSet, Touches.Cancel, OnCancelGesture);
        }

        /// <summary>
        /// Ends the glide after a swipe; the callback (if any) runs afterwards.
        /// </summary>
        public void StopDeceleration(Action onStopped = null)
        {
            isDecelerating = false;
            swipeVelocity = Vector3.zero;
            if (onStopped != null)
            {
                onStopped();
            }
        }

        /// <summary>
        /// Treats a running pinch as finished (the springs may act again).
        /// </summary>
        public void CancelZooming()
        {
            IsZooming = false;
        }

        public override void Update()
        {
            base.Update();

            if (!isDecelerating || isSwiping)
            {
                return;
            }

            float deltaTime = Time.deltaTime;
            OnSwipe(swipeVelocity * deltaTime);

            float speed = swipeVelocity.magnitude - GetSwipeDeceleration() * deltaTime;
            if (speed <= 0f || deltaTime <= 0f)
            {
                StopDeceleration();
            }
            else
            {
                swipeVelocity = swipeVelocity.normalized * speed;
            }
        }

        public override void OnDestroy()
        {
            RemoveTouchInput();
            base.OnDestroy();
        }

        protected abstract Vector3 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture);

        protected abstract float GetSwipeDeceleration();

        /// <summary>
        /// Moves the camera by one swipe step (world units).
        /// </summary>
        protected abstract void OnSwipe(Vector3 direction);

        protected abstract void OnPinch(float deltaPinch);

        private void RemoveTouchInput()
        {
            if (inputManager == null)
            {
                return;
            }

            inputManager.RemoveAction(inputActionSet, Touches.SwipeStart, OnSwipeStartGesture);
            inputManager.RemoveAction(inputActionSet, Touches.Swipe, OnSwipeGesture);
            inputManager.RemoveAction(inputActionSet, Touches.SwipeEnd, OnSwipeEndGesture);
            inputManager.RemoveAction(inputActionSet, Touches.Pinch, OnPinchGesture);
            inputManager.RemoveAction(inputActionSet, Touches.PinchEnd, OnPinchEndGesture);
            inputManager.RemoveAction(inputActionSet, Touches.Cancel, OnCancelGesture);
            inputManager = null;
        }

        private void OnSwipeStartGesture(Gesture gesture)
        {
            isSwiping = true;
            StopDeceleration();
        }

        private void OnSwipeGesture(Gesture gesture)
        {
            isSwiping = true;
            Vector3 step = CalculateSwipeSpeed(gesture.swipeVector);
            OnSwipe(step);

            float deltaTime = Time.deltaTime;
            swipeVelocity = deltaTime > 0f ? step / deltaTime : Vector3.zero;
        }

        private void OnSwipeEndGesture(Gesture gesture)
        {
            isSwiping = false;
            isDecelerating = swipeVelocity.sqrMagnitude > 0f && GetSwipeDeceleration() > 0f;
            if (!isDecelerating)
            {
                swipeVelocity = Vector3.zero;
            }
        }

        private void OnPinchGesture(Gesture gesture)
        {
            IsZooming = true;
            OnPinch(gesture.deltaPinch);
        }

        private void OnPinchEndGesture(Gesture gesture)
        {
            IsZooming = false;
        }

        private void OnCancelGesture(Gesture gesture)
        {
            isSwiping = false;
            IsZooming = false;
        }
    }
}
