/*
 * Shows the player's level, XP, steel, fuel and hard currency on a panel, and plays a gain or loss
 * animation on a resource counter. Awake publishes the live instance through the static Instance
 * property and hides the network icon, and OnDestroy clears it, so Instance is null before Awake
 * and after destruction. Callers wire the three buttons through SetCallbacks, push values through
 * SetProperties and trigger animations through AnimateResourceProperty.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class ResourcesPanelView : PanelScreenView 
	{
		/// <summary>
		/// Animator state hashes are computed once per instance, so Play does not hash the state
		/// names on every call.
		/// </summary>
		private readonly int AnimHashResourcePositive = Animator.StringToHash ("ResourcePositive");
		private readonly int AnimHashResourceNegative = Animator.StringToHash ("ResourceNegative");

		[SerializeField]
		protected NumberLocalizer PlayerLevel;
		[SerializeField]
		protected PropertyBarView PlayerXp;

		[SerializeField]
		public PropertyBarView Steel;
		[SerializeField]
		public PropertyBarView Fuel;

		[SerializeField]
		protected NumberLocalizer HardCurrency;

		[SerializeField]
		protected Button ShopButton;
		[SerializeField]
		public Image NetworkIcon;
		[SerializeField]
		public Button FeedbackButton;
		[SerializeField]
		protected Button HelpButton;

		[SerializeField]
		protected Animator FuelAnimator;
		[SerializeField]
		protected Animator SteelAnimator;
		[SerializeField]
		protected Animator HardCurrencyAnimator;

		public static ResourcesPanelView Instance
		{
			get;
			private set;
		}

		protected override void Awake ()
		{
			base.Awake ();
			this.NetworkIcon.gameObject.SetActive (false);
			Instance = this;
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			Instance = null;
		}

		/// <summary>
		/// Listeners are only added, never removed, so each extra call adds another handler to
		/// every button.
		/// </summary>
		public void SetCallbacks (UnityAction onShop, UnityAction onFeedback, UnityAction onHelp)
		{
			ShopButton.onClick.AddListener (onShop);
			FeedbackButton.onClick.AddListener (onFeedback);
			HelpButton.onClick.AddListener (onHelp);
		}

		public void SetProperties (ResourcesPanelPropertiesVO properties)
		{
			// A null properties object leaves every displayed value and button visibility
			// unchanged.
			if (properties == null) { return; }

			PlayerLevel.Value = properties.PlayerLevel;
			PlayerXp.UpdateValue (properties.PlayerXp);
			Steel.UpdateValue (properties.Steel);
			Fuel.UpdateValue (properties.Fuel);
			HardCurrency.Value = properties.HardCurrency;

			// The flags are inverted: true hides the button and false shows it.
			FeedbackButton.gameObject.SetActive (!properties.HideFeedbackButton);
			HelpButton.gameObject.SetActive (!properties.HideHelpButton);
		}

		public void AnimateResourceProperty (Dictionary<int, bool> resourceChangeMap)
		{
			if (resourceChangeMap != null)
			{
				var keys = new int[resourceChangeMap.Count];
				resourceChangeMap.Keys.CopyTo (keys, 0);
				for (int i = 0; i < keys.Length; ++i)
				{
					var change = resourceChangeMap [keys [i]];
					Animator animator = null;
					// Only the three listed keys pick an animator; any other key leaves animator
					// null and is skipped. A true value plays the positive state and false the
					// negative one; for example {101000002: false} plays ResourceNegative on the
					// fuel animator.
					switch (keys[i])
					{
					case 101000002:
						animator = this.FuelAnimator;
						break;
					case 101000003:
						animator = this.SteelAnimator;
						break;
					case 101000001:
						animator = this.HardCurrencyAnimator;
						break;
					}
					if (animator != null)
					{
						if (change)
							animator.Play (this.AnimHashResourcePositive);
						else
							animator.Play (this.AnimHashResourceNegative);
					}
				}
			}
		}

	}
}
