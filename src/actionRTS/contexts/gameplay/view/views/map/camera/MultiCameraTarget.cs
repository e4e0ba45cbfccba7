/*
 * Camera target whose bounds cover several objects or points. The point constructor makes a fixed
 * target whose bounds include every point once and are never recalculated. The Transform
 * constructor caches one collider per root and target in a dictionary. Each update,
 * RecalculateTarget starts from the root collider's bounds, or a zero box at the root, and grows
 * the box to include each target. A target with a collider adds its bounds; otherwise it adds its
 * position. Orientation copies the root rotation.
 */
using System.Collections.Generic;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public class MultiCameraTarget : CameraTarget
    {
        private readonly Transform[] targets;
        /// <summary>
        /// A key maps to null when that object has no collider anywhere in its hierarchy.
        /// </summary>
        private readonly Dictionary<Transform, Collider> collidersMap = new Dictionary<Transform, Collider>();

        public MultiCameraTarget(Vector3 center, Vector3[] points) : base(center)
        {
            if (points != null)
            {
                Bounds pointsBounds = Bounds;
                for (int i = 0; i < points.Length; i++)
                {
                    // For example, center (0,0,0) with points (4,0,0) and (0,0,-2) gives bounds
                    // from (0,0,-2) to (4,0,0).
                    pointsBounds.Encapsulate(points[i]);
                }
                Bounds = pointsBounds;
            }
        }

        /// <summary>
        /// If root is null, the base leaves Transform null. CacheColliders then skips the root, and
        /// RecalculateTarget never runs.
        /// </summary>
        public MultiCameraTarget(Transform root, Transform[] targets = null) : base(root)
        {
            this.targets = targets;
            CacheColliders();
        }

        protected override void RecalculateTarget()
        {
            base.RecalculateTarget();

            Bounds bounds = new Bounds(Transform.position, Vector3.zero);
            Quaternion orientation = Transform.rotation;

            // The indexer needs the root key, which CacheColliders adds for any non-null root.
            Collider rootCollider = collidersMap[Transform];
            if (rootCollider != null)
            {
                bounds = rootCollider.bounds;
            }

            if (targets != null && targets.Length > 0)
            {
                for (int i = 0; i < targets.Length; i++)
                {
                    Transform point = targets[i];
                    if (point == null)
                    {
                        continue;
                    }

                    // Non-null targets were all cached, so this lookup finds a key, possibly with
                    // a null value.
                    Collider pointCollider = collidersMap[point];
                    if (pointCollider != null)
                    {
                        bounds.Encapsulate(pointCollider.bounds);
                    }
                    else
                    {
                        bounds.Encapsulate(point.position);
                    }
                }
            }

            Bounds = bounds;
            Orientation = orientation;
        }

        private void CacheColliders()
        {
            if (Transform != null)
            {
                // The ContainsKey check stops Add from throwing when a transform repeats or equals
                // the root.
                if (!collidersMap.ContainsKey(Transform))
                {
                    collidersMap.Add(Transform, Transform.GetComponentInChildren<Collider>());
                }
            }

            if (targets != null && targets.Length > 0)
            {
                for (int i = 0; i < targets.Length; i++)
                {
                    Transform point = targets[i];
                    if (point == null)
                    {
                        continue;
                    }

                    if (!collidersMap.ContainsKey(point))
                    {
                        collidersMap.Add(point, point.GetComponentInChildren<Collider>());
                    }
                }
            }
        }
    }
}
