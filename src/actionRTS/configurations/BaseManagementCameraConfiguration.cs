/*
 * Asset holding several sets of base management camera settings and a default index. GetProperties
 * picks one set by index, repairing an empty list or a bad index, and passes the index it used
 * back through its ref parameter. Each set derives aspect scaling, plus pitch, yaw and field of
 * view as zoom changes, by lerping between a range's two ends through a curve.
 */
using System;
using UnityEngine;

namespace com.elroria.actionRTS.configurations {
    [Serializable]
    public class BaseManagementCameraConfiguration : ScriptableObject {
        public Properties[] PropertiesArray;

        public int DefaultPropertiesIndex;

        /// <summary>
        /// Always returns an entry: an empty array is replaced by one default set, and an
        /// out-of-range index is rewritten for the caller.
        /// </summary>
        public Properties GetProperties(ref int index) {
            // There are no savegame table entries.
            if (PropertiesArray.Length == 0) {
                Debug.LogWarning(
                    "There were no base management camera properties available! Creating default ones!");
                // The replacement is stored on the asset, so later calls find one entry and do not
                // warn again.
                PropertiesArray = new[]
                {
                    new Properties()
                };
            }

            // The parameter index was out of bounds - return the default properties instead.
            if (index < 0 || index >= PropertiesArray.Length) {
                // Example: with 3 entries, an index of 5 and a DefaultPropertiesIndex of 7, the
                // index becomes 2; a negative default becomes 0.
                index = Mathf.Clamp(DefaultPropertiesIndex, 0, PropertiesArray.Length - 1);
                Debug.LogWarning(
                    "There is no base management camera properties for this index. Index is set to default and clamped to " +
                    index);
            }

            return PropertiesArray[index];
        }

        [Serializable]
        public class Properties {
            [Header("Swiping")]
            public float SwipeSpeed = 85.0f;

            /// <summary>
            /// Range only limits the inspector slider; code can still assign other values.
            /// </summary>
            [Range(0.0f, 1.0f)]
            public float SwipeDeceleration = 0.95f;

            [Header("Zooming")]
            public float ZoomSpeed = 1.0f;

            public float ZoomDefault = 175.0f;
            public float ZoomMaxIn = 120.0f;
            public float ZoomMaxOut = 250.0f;
            public float ZoomMaxInSpringLength = 50.0f;
            public float ZoomMaxOutSpringLength = 50.0f;
            public float ZoomSpringStrength = 10.0f;

            [Range(30.0f, 90.0f)]
            public float ZoomFixedPitchAngle = 55.0f;

            /// <summary>
            /// When both ends of a range are equal, as in these defaults, the curve has no effect
            /// and the result stays constant, for example a pitch of 55 or a yaw of -15.
            /// </summary>
            public Vector2 ZoomPitchAngleRange = new Vector2(55.0f, 55.0f);
            public AnimationCurve ZoomPitchAngleCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),
                new Keyframe(1.0f, 1.0f));
            public Vector2 ZoomYawAngleRange = new Vector2(-15.0f, -15.0f);
            public AnimationCurve ZoomYawAngleCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),
                new Keyframe(1.0f, 1.0f));
            public Vector2 ZoomFOVRange = new Vector2(55.0f, 55.0f);
            public AnimationCurve ZoomFOVCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),
                new Keyframe(1.0f, 1.0f));

            [Header("Aspect")]
            public Vector2 TargetAspectRatio = new Vector2(4.0f, 3.0f);

            [Range(0.0f, 1.0f)]
            public float TargetAspectRatioFactor = 0.6f;

            [Header("Other")]
            public float MoveAtTargetPositionDamping = 10.0f;
            public float MoveAtTargetPositionTolerance = 1.0f;

            public float TargetAspect {
                get {
                    // The default 4:3 gives about 1.333.
                    return TargetAspectRatio.x / TargetAspectRatio.y;
                }
            }

            public float GetViewportScaleFactor(float cameraAspect) {
                // Moves from the camera's aspect toward TargetAspect by TargetAspectRatioFactor: a
                // 16:9 camera (1.778) with the defaults gives 1.778 + (1.333 - 1.778) * 0.6 ≈
                // 1.511.
                return Mathf.Lerp(cameraAspect, TargetAspect, TargetAspectRatioFactor);
            }

            public float GetPitchAngle(float time) {
                // Mathf.Lerp clamps its third argument to 0..1, so curve outputs outside that
                // range yield the range ends; the same holds for yaw and FOV below.
                return Mathf.Lerp(ZoomPitchAngleRange.x, ZoomPitchAngleRange.y, ZoomPitchAngleCurve.Evaluate(time));
            }

            public float GetYawAngle(float time) {
                return Mathf.Lerp(ZoomYawAngleRange.x, ZoomYawAngleRange.y, ZoomYawAngleCurve.Evaluate(time));
            }

            public float GetFOVAngle(float time) {
                return Mathf.Lerp(ZoomFOVRange.x, ZoomFOVRange.y, ZoomFOVCurve.Evaluate(time));
            }
        }
    }
}
