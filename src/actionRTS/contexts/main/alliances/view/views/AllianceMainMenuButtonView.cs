/*
 * Main-menu alliance button: it raises Clicked when pressed and shows a required-level badge while
 * the player's level is below it. OnClicked is virtual so subclasses can change the click
 * handling.
 */
using System;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceMainMenuButtonView : MonoBehaviour
	{
		#region Events

		public event Action Clicked;

		#endregion



		[SerializeField]
		protected Button Button;

		[SerializeField]
		protected NumberLocalizer RequiredLevel;

		[SerializeField]
		protected GameObject RequiredLevelContainer;


		#region Interface

		public void Init(int requiredLevel, int currentLevel)
		{
			// Example: required 10 and current 10 hide the badge; current 9 shows it with 10. The
			// button's listener is the same either way.
			if (currentLevel >= requiredLevel)
			{
				RequiredLevelContainer.SetActive(false);
			}
			else
			{
				RequiredLevelContainer.SetActive(true);
				RequiredLevel.Value = requiredLevel;
			}
		}

		#endregion



		protected void Awake()
		{
			Button.onClick.AddListener(OnClicked);
		}

		protected virtual void OnClicked()
		{
			var clickedEvent = Clicked;
			if (clickedEvent != null)
			{
				clickedEvent();
			}
		}

		protected void OnDestroy()
		{
			Button.onClick.RemoveListener(OnClicked);
		}
	}
}
