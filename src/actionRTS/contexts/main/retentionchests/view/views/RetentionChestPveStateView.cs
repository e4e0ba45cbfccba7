/*
 * A single chest state entry that shows current against required progress and passes clicks from
 * its optional button on as Clicked.
 */
using System;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.views
{
	public class RetentionChestPveStateView : MonoBehaviour
	{
		public event Action Clicked;

		[SerializeField]
		protected Button Button;

		[SerializeField]
		protected NumberProgressLocalizer RequiredValue;

		/// <summary>
		/// min is the current progress and max the required amount, for example 3 and 5 for three
		/// of five.
		/// </summary>
		public void SetRequiredValue(long min, long max)
		{
			RequiredValue.Value = min;
			RequiredValue.MaxValue = max;
		}

		protected void Awake()
		{
			// The button is optional; without one, this view never raises Clicked.
			if (Button != null)
			{
				Button.onClick.AddListener(OnClicked);
			}
		}

		protected void OnDestroy()
		{
			if (Button != null)
			{
				Button.onClick.RemoveListener(OnClicked);
			}
		}

		private void OnClicked()
		{
			Action handler = Clicked;
			if(handler != null) handler();
		}
	}
}
