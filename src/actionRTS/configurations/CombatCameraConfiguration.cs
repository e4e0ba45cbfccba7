using System;
using UnityEngine;

// ReSharper disable CheckNamespace

namespace com.elroria.actionRTS.configurations {
	/// <summary>
	/// Configuration serializable asset for the <see cref="CombatCamera" />
	/// <para />
	/// Properties must be unique, since you can tell the camera to set and use a properties.
	/// <para />
	/// <seealso cref="GetProperties" />
	/// </summary>
	[Serializable]
	public class CombatCameraConfiguration : ScriptableObject {

		/// <summary>Properties the configuration holds.</summary>
		public Properties[] Propertieses;
		/// <summary>Index for the default properties to use with the camera.</summary>
		public int DefaultPropertiesIndex;
		public bool DrawGizmos = true;

		/// <summary>
		/// If the array is empty, a single default entry is created and kept in the asset, so later
		/// calls find it. An out-of-range index is written back through ref, so the caller keeps
		/// using the clamped default from then on.
		/// </summary>
		public Properties GetProperties(ref int index) {
			if (Propertieses.Length == 0) {
				Debug.LogWarning("There were no gameplay camera properties available! Creating default ones!");
				Propertieses = new Properties[1] { new Properties() };
			}

			if (index < 0 || index >= Propertieses.Length) {
				// DefaultPropertiesIndex is clamped too, so a bad default still gives a valid
				// entry. For example, with 3 entries, a default of 5 and an index of 7, the index
				// becomes 2.
				index = Mathf.Clamp(DefaultPropertiesIndex, 0, Propertieses.Length - 1);
				Debug.LogWarning("There is no gameplay camera properties for this index. Index is set to default and clamped to " + index);
			}

			return Propertieses[index];
		}

		/// <summary>
		/// One camera tuning set. The camera can switch between sets by index.
		/// </summary>
		[Serializable]
		public class Properties {

			[Range(30, 90)]
			public float pitchAngle = 55;

			public float swipeSpeed = 85;
			public float swipeDeceleration = 0.95f;

			public float zoomSpeed = 1f;
			public float zoomDefault = 175f;
			public float zoomMaxIn = 120f;
			public float zoomMaxOut = 250f;
			/// <summary>
			/// Each range runs from x to y and is mapped through the matching curve over zoom.
			/// Equal ends, as in the defaults, keep the value fixed.
			/// </summary>
			public Vector2 zoomAngleRange = new Vector2(55, 55);
			public AnimationCurve zoomAngleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			public Vector2 zoomFOVRange = new Vector2(55, 55);
			public AnimationCurve zoomFOVCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			public Vector2 zoomYawAngleRange = new Vector2(-15, -15);
			public AnimationCurve zoomYawAngleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

			/// <summary>
			/// Weight between the screen's own aspect and targetAspectRatio, from 0 to 1.
			/// </summary>
			[Range(0, 1)]
			public float targetAspectRatioFactor = 0.6f;
			public Vector2 targetAspectRatio = new Vector2(4, 3);

			public float viewAreaHeight = 300;
			public float followingTargetSpeed = 10f;
			public float zoomingAtTargetSpeed = 10f;
			public float restoringPositionDamping = 10;
			public float restoringRotationDamping = 10;
			public float MoveToTargetPositionTolerance = 1f;
		}
	}
}
