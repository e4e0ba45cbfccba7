/*
 * Saga map camera built on CameraComponent. It registers its camera with EasyTouch on Start and
 * removes it on OnDestroy, scales swipe gestures by swipingSpeed and uses a fixed serialized
 * deceleration. Swipes are forwarded with their x component zeroed to the callback set by
 * InitCallbacks, and pinches are ignored. In the editor it outlines, on the ground plane, the area
 * the main camera sees.
 */
using com.elroria.actionRTS.commons;
using System;
using UnityEngine;
using strange.extensions.context.impl;

namespace com.elroria.actionRTS.contexts.sagamap.view.views.sagamap
{
    public class SagaMapCameraView : CameraComponent
    {
        [SerializeField] protected float swipingSpeed;
        [SerializeField] protected float swipeDeceleration;

        private Action<Vector3> onSwipeCallback;

		public void InitCallbacks(Action<Vector3> onSwipe)
        {
            onSwipeCallback = onSwipe;
        }

        public override void Start()
        {
            base.Start();
            EasyTouch.AddCamera(Camera, false); 
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EasyTouch.RemoveCamera(Camera); 
        }

        protected override Vector3 CalculateSwipeSpeed(Vector2 swipeVectorFromGesture)
        {
            // A Vector2 times a float is still a Vector2, so the returned Vector3 always has z =
            // 0; for example, a gesture of (2, -1) at speed 0.5 gives (1, -0.5, 0).
            return swipingSpeed * swipeVectorFromGesture;
        }

        protected override float GetSwipeDeceleration()
        {
            return swipeDeceleration;
        }

        protected override void OnSwipe(Vector3 direction)
        {
            if (onSwipeCallback != null)
            {
                // x is cleared only on this local copy and only when a callback exists; without
                // one, the swipe is dropped.
                direction.x = 0f;
                onSwipeCallback(direction);
            }
        }

        protected override void OnPinch(float deltaPinch)
        {
        }

        /// <summary>
        /// Reused on every gizmo draw, so drawing the outline allocates no new array.
        /// </summary>
        private readonly Vector3[] viewportAreaPoints = new Vector3[4];
        public void OnDrawGizmosSelected()
        {
            // The ground plane is y = 0, facing up, and each viewport corner ray is intersected
            // with it.
            Plane floor = new Plane(Vector3.up, 0);

            // Uses Camera.main, not this component's Camera. The corners go bottom-left, top-left,
            // top-right, bottom-right, so the four lines below form a closed quad.
            Ray bl = Camera.main.ViewportPointToRay(new Vector3(0, 0));
            Ray tl = Camera.main.ViewportPointToRay(new Vector3(0, 1));
            Ray tr = Camera.main.ViewportPointToRay(new Vector3(1, 1));
            Ray br = Camera.main.ViewportPointToRay(new Vector3(1, 0));

            // A corner ray that never hits the ground, such as one pointing above the horizon,
            // falls back to a point at the far clip distance along the ray.
            float depth = Camera.main.farClipPlane;

            float distance;

            if (floor.Raycast(bl, out distance))
            {
                viewportAreaPoints[0] = bl.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[0] = bl.GetPoint(depth);
            }
            if (floor.Raycast(tl, out distance))
            {
                viewportAreaPoints[1] = tl.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[1] = tl.GetPoint(depth);
            }
            if (floor.Raycast(tr, out distance))
            {
                viewportAreaPoints[2] = tr.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[2] = tr.GetPoint(depth);
            }
            if (floor.Raycast(br, out distance))
            {
                viewportAreaPoints[3] = br.GetPoint(distance);
            }
            else
            {
                viewportAreaPoints[3] = br.GetPoint(depth);
            }

            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(viewportAreaPoints[0], viewportAreaPoints[1]);
            Gizmos.DrawLine(viewportAreaPoints[1], viewportAreaPoints[2]);
            Gizmos.DrawLine(viewportAreaPoints[2], viewportAreaPoints[3]);
            Gizmos.DrawLine(viewportAreaPoints[3], viewportAreaPoints[0]);
        }
    }
}
