/*
 * Counts a remaining duration down once per second on a coroutine and writes it to a duration
 * label. The label is tinted while the time is below a threshold, and TimerExpired is raised when
 * the count reaches zero.
 */
using System;
using System.Collections;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.views
{
	public class RemainingDurationView : MonoBehaviour
	{
		public event Action TimerExpired;

		[SerializeField]
		protected DurationLocalizer DurationRemaining;

		[SerializeField]
		[Tooltip("Duration when timer should use HighlightDurationColor (in s).")]
		protected float HighlightDuration;

		[SerializeField]
		[Tooltip("Highlight color to use when HighlightDuration is reached.")]
		protected Color HighlightDurationColor;

		private Color initialColor;

		public void SetRemainingDuration(float remainingDuration)
		{
			// All coroutines are stopped first, so setting a new duration replaces the running
			// countdown instead of adding a second one.
			StopAllCoroutines();
			StartCoroutine(UpdateRemainingDuration(remainingDuration));
		}

		protected void Awake()
		{
			// The starting label color is saved so it can be restored whenever the remaining time
			// is not below HighlightDuration.
			initialColor = DurationRemaining.TextObject.color;
		}

		private void OnTimerExpired()
		{
			Action handler = TimerExpired;
			if(handler != null) handler();
		}

		private IEnumerator UpdateRemainingDuration(float remainingDuration)
		{
			do
			{
				DurationRemaining.Time = remainingDuration;
				// The test is strictly below: with HighlightDuration 60, a value of 60 keeps the
				// initial color and 59 is highlighted.
				DurationRemaining.TextObject.color = remainingDuration < HighlightDuration ? HighlightDurationColor : initialColor;

				yield return new WaitForSeconds(1.0f);

				// The value is clamped at zero. A start of 2.5 shows 2.5, 1.5 and 0.5, then drops
				// to 0 and expires without showing 0. A start of 0 or less still shows once and
				// waits one second before expiring.
				remainingDuration = Math.Max(0.0f, remainingDuration - 1.0f);
			}
			while (remainingDuration > 0.0f);

			OnTimerExpired();
		}
	}
}
