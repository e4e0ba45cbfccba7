using UnityEngine;

namespace com.elroria.actionRTS.extensions
{
    /// <summary>
    /// Vector helpers missing from Vector3.
    /// </summary>
    public static class CSVector3
    {
        /// <summary>
        /// Turns point about the axis through pivot by angle degrees.
        /// </summary>
        public static Vector3 RotateAroundPivot(Vector3 point, Vector3 pivot, Vector3 axis, float angle)
        {
            return pivot + Quaternion.AngleAxis(angle, axis) * (point - pivot);
        }
    }
}
