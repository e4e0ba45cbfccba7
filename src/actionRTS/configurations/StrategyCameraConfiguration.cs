/*
 * Asset holding one or more camera Properties sets. GetProperties resolves a requested index to a
 * valid set. Each set also works out an aspect scale and zoom-dependent angles. The angle helpers
 * run a time value through an AnimationCurve, then lerp between the x and y of the matching range.
 */
using System;
using UnityEngine;

// ReSharper disable CheckNamespace

namespace com.elroria.actionRTS.configurations {
	/// <summary>
	/// Configuration serializable asset for the <see cref="BaseCamera"/>
	/// </summary>
	[CreateAssetMenu(fileName = "StrategyCameraConfiguration", menuName = "StrategyCameraConfiguration", order = 999)]
	public class StrategyCameraConfiguration : ScriptableObject {
		public Properties[] PropertiesArray;
		public int DefaultPropertiesIndex;

		/// <summary>
		/// The index is passed by ref so that, when it is out of range, the caller learns which
		/// index was actually used.
		/// </summary>
		public Properties GetProperties(ref int index)
		{
			// An empty array is replaced with a single default set at runtime. Indexing below then
			// always has an element.
			if (PropertiesArray.Length == 0)
			{
				Debug.LogWarning("There were no base management camera properties available! Creating default ones!");
				PropertiesArray = new Properties[1] { new Properties() };
			}

			if (index < 0 || index >= PropertiesArray.Length)
			{
			    // Example: with 3 sets, a requested index of 5 and DefaultPropertiesIndex 7, the
			    // index becomes 2.
			    index = Mathf.Clamp(DefaultPropertiesIndex, 0, PropertiesArray.Length - 1);
				Debug.LogWarning("There is no base management camera properties for this index. Index is set to default and clamped to " + index);
			}

			return PropertiesArray[index];
		}

		[Serializable]
		public class Properties {
			[Header("Swiping")]
			public float SwipeSpeed = 85;
			[Range(0, 1)]
			public float SwipeDeceleration = 0.95f;

			[Header("Zooming")]
			public float ZoomSpeed = 1f;
			public float ZoomDefault = 175f;
			public float ZoomMaxIn = 120f;
			public float ZoomMaxOut = 250f;
			public float ZoomMaxInSpringLength = 50;
			public float ZoomMaxOutSpringLength = 50;
			public float ZoomSpringStrength = 10;
			[Range(30, 90)]
			public float ZoomFixedPitchAngle = 55;
			public Vector2 ZoomPitchAngleRange = new Vector2(55, 55);
			public AnimationCurve ZoomPitchAngleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			public Vector2 ZoomYawAngleRange = new Vector2(-15, -15);
			public AnimationCurve ZoomYawAngleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			public Vector2 ZoomFOVRange = new Vector2(55, 55);
			public AnimationCurve ZoomFOVCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

			[Header("Aspect")]
			public Vector2 TargetAspectRatio = new Vector2(4, 3);
			[Range(0, 1)]
			public float TargetAspectRatioFactor = 0.6f;

			[Header("Other")]
			public float MoveAtTargetPositionDamping = 10;
			public float MoveAtTargetPositionTolerance = 1f;

			/// <summary>
			/// The default 4:3 ratio gives about 1.333.
			/// </summary>
			public float TargetAspect { get { return TargetAspectRatio.x / TargetAspectRatio.y; } }

			public float GetViewportScaleFactor(float cameraAspect) {
				// Mathf.Lerp clamps the factor to 0..1. With a 16:9 camera (about 1.778), a target
				// of 1.333 and a factor of 0.6, the result is about 1.511.
				return Mathf.Lerp(cameraAspect, TargetAspect, TargetAspectRatioFactor);
			}

			/// <summary>
			/// Mathf.Lerp clamps the curve output to 0..1. With the default equal range (55, 55),
			/// the result is 55 for any time.
			/// </summary>
			public float GetPitchAngle(float time) { return Mathf.Lerp(ZoomPitchAngleRange.x, ZoomPitchAngleRange.y, ZoomPitchAngleCurve.Evaluate(time)); }
			public float GetYawAngle(float time) { return Mathf.Lerp(ZoomYawAngleRange.x, ZoomYawAngleRange.y, ZoomYawAngleCurve.Evaluate(time)); }
			public float GetFOVAngle(float time) { return Mathf.Lerp(ZoomFOVRange.x, ZoomFOVRange.y, ZoomFOVCurve.Evaluate(time)); }
		}
	}
}
