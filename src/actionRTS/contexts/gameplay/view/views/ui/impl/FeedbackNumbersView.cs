/*
 * Shows one floating damage number: it keeps itself over a fixed world point on the canvas, plays
 * the animation chosen by its type and destroys itself when the animator reaches its Destroy
 * state. Its creator sets TargetPosition, value and type right after instantiation, before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	[RequireComponent (typeof (RectTransform))]
	public class FeedbackNumbersView : View
	{
		public enum FeedbackNumberType
		{
			UnitAttack, // unit hit to enemy
			EnemyAttack // enemy hit to unit
		}

		[SerializeField]
		protected Text numberText;

		[SerializeField]
		protected Animator animator;

		[SerializeField]
		protected int verticalOffset;

		private RectTransform rectTransform;

		private readonly int PlayAttackNumberHash = Animator.StringToHash ("PlayAttackNumber");
		private readonly int PlayHitNumberHash = Animator.StringToHash ("PlayHitNumber");
		private readonly int DestroyStateHash = Animator.StringToHash ("Destroy");

		// properties
		public Vector3 TargetPosition { get; set; }

		public FeedbackNumberType FeedbackType { get; set; }

		public void SetDamageValue(int damage)
		{
			numberText.text = damage.ToString ();
		}

		/// <summary>
		/// Runs after the creator has set FeedbackType, which decides the animation triggered here.
		/// </summary>
		protected override void Start ()
		{
			base.Start ();

			rectTransform = GetComponent<RectTransform> ();

			// sets the type of animation to play
			TriggerAnimation ();
		}

		// update
		protected void Update ()
		{
			UpdatePosition ();
			CheckToDestroy ();
		}

		private void UpdatePosition ()
		{
			if (CanvasView.Instance == null)
			{
				return;
			}

			// Recomputed every frame, so camera movement keeps the number over the same world
			// point; a verticalOffset of 30 lifts it 30 canvas units.
			var myPos = CameraHelper.WorldspacePositionInCanvasSpace (Camera.main, this.TargetPosition, CanvasView.Instance.CanvasRect);
			myPos.y += verticalOffset;

			this.rectTransform.anchoredPosition = myPos;
		}

		private void CheckToDestroy()
		{
			if (animator != null)
			{
				var info = animator.GetCurrentAnimatorStateInfo (0);

				// Compares the base layer's current state name hash with Destroy; the animation
				// must lead into that state for the object to be removed.
				if (info.shortNameHash == DestroyStateHash) {
					Destroy (gameObject);
				}
			}
		}

		private void TriggerAnimation()
		{
			if (animator == null)
			{
				return;
			}

			switch (FeedbackType)
			{
				case FeedbackNumberType.UnitAttack:
					animator.SetTrigger (PlayAttackNumberHash);
					break;

				case FeedbackNumberType.EnemyAttack:
					animator.SetTrigger (PlayHitNumberHash);
					break;
			}
		}
	}
}
