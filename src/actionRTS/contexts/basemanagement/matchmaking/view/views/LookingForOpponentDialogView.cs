/*
 * Shows the waiting dialog with the estimated wait counting down and passes the cancel button on
 * as the Cancel event. Init sets the shown time, hooks up the button and starts a coroutine that
 * lowers the time once per interval, never going below zero.
 */
using System;
using System.Collections;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views
{
	public class LookingForOpponentDialogView : DialogScreenView
	{
		public event Action Cancel;

		[SerializeField]
		protected Button CancelButton;

		[SerializeField]
		protected DurationLocalizer EstimatedWaitingDuration;

		public void Init(float estimatedWaitingDuration)
		{
			EstimatedWaitingDuration.Time = estimatedWaitingDuration;
			CancelButton.onClick.AddListener(OnCancel);
			StartCoroutine(UpdateEstimatedWaitingDuration(estimatedWaitingDuration, 1f));
		}

		private void OnCancel()
		{
			if (Cancel != null)
			{
				Cancel();
			}
		}

		/// <summary>
		/// The value drops before each wait. Starting from 2.5, the display shows 1.5 at once, then
		/// 0.5 and 0 one second apart, and the loop ends after the wait that follows 0. A start of
		/// zero or less never changes the display.
		/// </summary>
		private IEnumerator UpdateEstimatedWaitingDuration(float remainingDuration, float interval)
		{
			while (remainingDuration > 0f)
			{
				remainingDuration = Math.Max(remainingDuration - interval, 0f);
				EstimatedWaitingDuration.Time = remainingDuration;
				yield return new WaitForSeconds(interval);
			}
		}
	}
}
