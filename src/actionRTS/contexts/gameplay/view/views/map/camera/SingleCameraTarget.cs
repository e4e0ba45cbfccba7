/*
 * Camera target for one object. The Transform constructor caches the first collider on the object
 * or its children. Each update, Bounds become that collider's world bounds, or a zero box at the
 * transform's position if there is none. Orientation copies the rotation. The position constructor
 * gives a fixed target that never recalculates.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public class SingleCameraTarget : CameraTarget
    {
        private readonly Collider collider;

        public SingleCameraTarget(Vector3 position) : base(position)
        {
        }

        public SingleCameraTarget(Transform transform) : base(transform)
        {
            if (transform != null)
            {
                collider = transform.GetComponentInChildren<Collider>();
            }
        }

        protected override void RecalculateTarget()
        {
            base.RecalculateTarget();

            Bounds bounds = new Bounds(Transform.position, Vector3.zero);
            Quaternion orientation = Transform.rotation;

            if (collider != null)
            {
                bounds = collider.bounds;
            }

            Bounds = bounds;
            Orientation = orientation;
        }
    }
}
