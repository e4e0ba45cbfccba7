/*
 * Drives the support-tools panel: a toggleable grid of pooled tool buttons plus a support-points
 * counter. Awake hides the pool template, wires the main button to the grid toggle and registers
 * the panel as the static Instance. SetCallbacks stores the click and toggle handlers, and
 * SetProperties rebuilds the buttons from a properties object, handing each new button the stored
 * click handler. Because of that, SetCallbacks has to run before SetProperties for the buttons to
 * receive a handler. The highlight and lookup methods only search the buttons produced by the
 * latest SetProperties call.
 */
using System.Collections.Generic;
using Core.Localization;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	public class SupportToolsPanelView : PanelScreenView
	{
		[SerializeField]
		protected Button MainButton;

		[SerializeField]
		protected NumberLocalizer SupportPointsValue;

		[SerializeField]
		protected GameObjectPool SupportToolButtonPool;

		[SerializeField]
		protected Animator Animator;

		[SerializeField]
		protected Animator MainButtonAnimator;

		/// <summary>
		/// Starts false, so the GridShownState call in Awake flips it to true and plays the Show
		/// trigger.
		/// </summary>
		private bool isGridShown;

		private readonly int ShowTriggerHash = Animator.StringToHash("Show");
		private readonly int HideTriggerHash = Animator.StringToHash("Hide");

		protected readonly string Opened = "Opened";

		private UnityAction<SupportToolButtonView> onSupportToolButtonClickAction;
		private UnityAction<bool> onToggleGridAction;

		private readonly List<SupportToolButtonView> buttonViews = new List<SupportToolButtonView>();

		public SupportToolsPanelView() { }

		/// <summary>
		/// Holds whichever panel ran Awake most recently, and is set back to null in OnDestroy.
		/// </summary>
		public static SupportToolsPanelView Instance
		{
			get;
			private set;
		}

		protected override void Awake()
		{
			base.Awake();

			SupportToolButtonPool.Template.SetActive(false);
			MainButton.onClick.AddListener(OnMainButtonClick);
			GridShownState();

			Instance = this;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			Instance = null;
		}

		private void OnMainButtonClick()
		{
			GridShownState();
		}

		/// <summary>
		/// Toggles rather than sets. Each call inverts isGridShown, fires the matching Show or Hide
		/// trigger, mirrors the new state into the main button's "Opened" bool, and then reports it
		/// to the toggle callback if one is registered.
		/// </summary>
		public void GridShownState()
		{
			if(isGridShown)
			{
				isGridShown = false;
				Animator.SetTrigger(HideTriggerHash);
			}
			else
			{
				isGridShown = true;
				Animator.SetTrigger(ShowTriggerHash);
			}
			MainButtonAnimator.SetBool(Opened, isGridShown);
			if (onToggleGridAction != null)
			{
				onToggleGridAction(isGridShown);
			}
		}

		public void SetCallbacks(UnityAction<SupportToolButtonView> onSupportToolButtonClick, UnityAction<bool> onToggleGrid)
		{
			onSupportToolButtonClickAction = onSupportToolButtonClick;
			onToggleGridAction = onToggleGrid;
		}

		/// <summary>
		/// Each call first returns every current button to the pool and zeroes the points display.
		/// With null properties or a null tool list the panel stays empty and shows 0 points.
		/// </summary>
		public void SetProperties(SupportToolsPanelPropertiesVO properties)
		{
			Clean();

			if (properties == null || properties.SupportTools == null)
			{
				return;
			}

			for (int i = 0; i < properties.SupportTools.Count; i++)
			{
				SupportToolPropertiesVO supportTool = properties.SupportTools[i];

				// When the pool yields null, that tool gets no button and is absent from
				// buttonViews, so GetButton and HighlightButton will not find it.
				SupportToolButtonView supportToolButton = SupportToolButtonPool.Get<SupportToolButtonView>();
				if (supportToolButton != null)
				{
					// The handler stored by SetCallbacks is read at this moment, so a later
					// SetCallbacks call does not reach buttons that already exist.
					supportToolButton.SetCallback(onSupportToolButtonClickAction);
					supportToolButton.SetProperties(supportTool);
					buttonViews.Add(supportToolButton);
				}
			}

			SupportPointsValue.Value = properties.SupportPoints;
		}

		private void Clean()
		{
			for(int i = 0; i < buttonViews.Count; i++)
			{
				SupportToolButtonPool.Return(buttonViews[i].gameObject);
			}

			buttonViews.Clear();

			SupportPointsValue.Value = 0d;
		}

		public Button GetMainButton()
		{
			return MainButton;
		}

		/// <summary>
		/// Returns the first button whose SupportToolId matches, or null when none does.
		/// </summary>
		public SupportToolButtonView GetButton(int supportToolId)
		{
			for(int i = 0; i < buttonViews.Count; i++)
			{
				SupportToolButtonView supportToolButtonView = buttonViews[i];
				if (supportToolButtonView.SupportToolId == supportToolId)
				{
					return supportToolButtonView;
				}
			}

			return null;
		}

		public void UnhighlightButtons()
		{
			for (int i = 0; i < buttonViews.Count; i++)
			{
				SupportToolButtonView supportToolButtonView = buttonViews[i];
				supportToolButtonView.Unhighlight();
			}
		}

		/// <summary>
		/// Highlights every button with a matching id and unhighlights all the others, so at most
		/// one id is selected at a time.
		/// </summary>
		public void HighlightButton(int supportToolId)
		{
			for (int i = 0; i < buttonViews.Count; i++)
			{
				SupportToolButtonView supportToolButtonView = buttonViews[i];
				if (supportToolButtonView.SupportToolId == supportToolId)
				{
					supportToolButtonView.Highlight();
				}
				else
				{
					supportToolButtonView.Unhighlight();
				}
			}
		}
	}
}
