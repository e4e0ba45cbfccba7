/*
 * Asset holding two serializable groups of camera rig settings, one for an action camera and one
 * for a following camera.
 */
using System;
using UnityEngine;

namespace com.elroria.actionRTS.configurations {
    [Serializable]
    public class ActionCameraConfiguration : ScriptableObject {
        public ActionCameraRigConfig ActionCameraRigConfiguration;

        public FollowingCameraRigConfig FollowingCameraRigConfiguration;

        [Serializable]
        public class ActionCameraRigConfig {
            public Vector3 offset;

            public float minDistance;

            public float distanceMargine;

            /// <summary>
            /// Field initializers give the defaults when the asset is first created; values saved
            /// in the asset replace them.
            /// </summary>
            public float damping = 5.0f;

            public float rotationDamping = 20.0f;

            public float timeToAdapt = 1.0f;
        }

        [Serializable]
        public class FollowingCameraRigConfig {
            public float followingTargetSpeed = 10.0f;
        }
    }
}
