/*
 * Focus point for camera rigs, either a fixed world position or a followed Transform. Position,
 * Forward and TransformPoint use the Transform when there is one and fall back to the stored
 * position otherwise. Bounds start as a zero-size box at that position. Subclasses refresh Bounds
 * and Orientation in RecalculateTarget, which Update calls only for Transform-based targets, so
 * fixed targets keep their bounds as built.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public abstract class CameraTarget
    {
        private readonly Vector3 fixedPosition;

        public Vector3 Position
        {
            get
            {
                if (Transform != null)
                {
                    return Transform.position;
                }
                return fixedPosition;
            }
        }

        public Transform Transform { get; protected set; }
        public Bounds Bounds { get; protected set; }
        public Quaternion Orientation { get; protected set; }

        public Vector3 Forward
        {
            get
            {
                if (Transform != null)
                {
                    return Transform.forward;
                }
                return Vector3.forward;
            }
        }

        protected CameraTarget(Vector3 position)
        {
            fixedPosition = position;
            Bounds = new Bounds(fixedPosition, Vector3.zero);
            Orientation = Quaternion.identity;
        }

        /// <summary>
        /// With a null transform, every member keeps its default. Transform stays null, Bounds is a
        /// zero box at the origin, and Orientation is an all-zero quaternion rather than identity.
        /// </summary>
        protected CameraTarget(Transform transform)
        {
            if (transform != null)
            {
                Transform = transform;
                fixedPosition = transform.position;
                Bounds = new Bounds(fixedPosition, Vector3.zero);
                Orientation = transform.rotation;
            }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            if (Transform != null)
            {
                return Transform.TransformPoint(position);
            }
            // A fixed target only adds the offset, without rotation. For example, (10,0,5) plus
            // (0,2,-3) gives (10,2,2).
            return fixedPosition + position;
        }

        public void Update(float deltaTime)
        {
            if (Transform != null)
            {
                RecalculateTarget();
            }
        }

        protected virtual void RecalculateTarget()
        {
        }
    }
}
