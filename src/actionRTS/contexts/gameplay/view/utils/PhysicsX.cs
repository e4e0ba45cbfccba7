using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// Raycasts of the battle map (e.g. finding the terrain height under a point). A ray without
    /// a direction hits nothing.
    /// </summary>
    public static class PhysicsX
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            if (direction.sqrMagnitude <= 0f)
            {
                hitInfo = default(RaycastHit);
                return false;
            }
            return Physics.Raycast(origin, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, Physics.DefaultRaycastLayers);
        }
    }
}
