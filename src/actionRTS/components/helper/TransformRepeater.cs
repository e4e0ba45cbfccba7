/*
 * Each frame copies the world position, the rotation, or both from a target transform onto this
 * object, depending on two flags.
 */
using com.elroria.actionRTS.commons;
using UnityEngine;

namespace com.elroria.actionRTS.components.helper
{
    // Repeats transformation effects on this game object.

    public class TransformRepeater : MonoBehaviourBase
    {
        public Transform target;
        public bool repeatPosition;
        public bool repeatRotation;

        public override void Update()
        {
            base.Update();

            // With no target, nothing is copied and the object keeps its last values.
            if (target == null)
            {
                return;
            }

            if (repeatPosition)
            {
                transform.position = target.position;
            }
            if (repeatRotation)
            {
                transform.rotation = target.rotation;
            }
        }
    }
}
