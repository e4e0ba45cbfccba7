using com.elroria.actionRTS.commons;
using UnityEngine;

namespace com.elroria.actionRTS.components.helper
{
    // Removes transformation effects on this game object.

    public class TransformIgnorer : MonoBehaviourBase
    {
        public bool ignorePosition;
        public bool ignoreRotation;

        private Vector3 startPosition;

        private Quaternion startRotation;

        public override void Awake()
        {
            base.Awake();

            // The world values are stored and written back below as world values, so parent
            // transformations have no effect.
            startPosition = transform.position;
            startRotation = transform.rotation;
        }

        /// <summary>
        /// Runs in LateUpdate so it overrides any changes made in Update that frame.
        /// </summary>
        public void LateUpdate()
        {
            if (ignorePosition)
            {
                transform.position = startPosition;
            }
            if (ignoreRotation)
            {
                transform.rotation = startRotation;
            }
        }
    }
}
