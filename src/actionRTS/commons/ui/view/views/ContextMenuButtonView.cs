/*
 * Drives one button of a building context menu. SetupContextButton first resets the view, then
 * fills name, value text, icon, enabled look and type-specific state from a ContextMenuButtonVO,
 * and adds the press listener. ResetButtonView removes that listener again, so repeated setups
 * attach it only once. RegisterCallbacks supplies the press handler, which receives the VO, and a
 * menu refresh handler. Every frame, Update counts up a collect button's produced resources
 * locally and decides when skip and free-skip buttons ask the menu to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using System.Collections.Generic;
using UnityEngine.Events;
using com.elroria.actionRTS.balancing.gen.enums;
using strange.extensions.mediation.impl;
using com.elroria.ggLog;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.audio;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class ContextMenuButtonView : View
	{
		public Button MenuButton;

		[Header("Icon")]
		public Image ButtonIcon;
		public Image IconResourceFuel;
		public Image IconResourceIron;
		public Image IconHardCurrency;

		[Header("Text")]
		public TextLocalizer TxtName;
		public TextLocalizer TxtValueNormal;
		public TextLocalizer TxtValueWarning;

		[Header("Button Background")]
		[SerializeField]
		protected Image Background;
		[SerializeField]
		protected Sprite BackgroundSpriteNormal;
		[SerializeField]
		protected Sprite BackgroundSpriteSpecial;

		[Header("Misc")]
		public Image Line;
		public GameObject TutorialHighlightArea;

		private UnityAction<ContextMenuButtonVO> OnButtonPressedCallback;
		private UnityAction UpdateMenuCallback;
		private ContextMenuButtonVO ctxMenuButtonVo;

		private bool isCollectButton;
		/// <summary>
		/// Per-second production rate, derived from the per-hour parameter.
		/// </summary>
		private double resProdRatePerSecond;
		/// <summary>
		/// Amount extrapolated locally from the rate; it is reset to 0 when the button is pressed.
		/// </summary>
		private double resCurrentlyProduced;

		private bool isSkipButton;
		public bool isFreeSkipButton;
		/// <summary>
		/// Seconds remaining, counted down in Update.
		/// </summary>
		private double skipTimeLeft;
		private double freeSkipTime;
		/// <summary>
		/// Accumulates frame time so a regular skip button refreshes the menu about once per
		/// second.
		/// </summary>
		private float autoUpdateTimer;

		/// <summary>
		/// Falls back to Info when no VO is set, for example right after a reset.
		/// </summary>
		public ContextMenuButtonType ButtonType { get { return ctxMenuButtonVo != null ? ctxMenuButtonVo.ButtonType : ContextMenuButtonType.Info;	} }

		private void OnButtonPressed()
		{
			AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTap);
			if (isCollectButton)
			{
				// Zeroing before the callback makes the shown amount restart from zero, and the
				// next Update disables the button.
				resCurrentlyProduced = 0;
			}
			if (OnButtonPressedCallback != null)
			{
				OnButtonPressedCallback(ctxMenuButtonVo);
			}
		}

		public void RegisterCallbacks(UnityAction<ContextMenuButtonVO> onPressedCallback, UnityAction updateCallback)
		{
			UpdateMenuCallback = updateCallback;
			OnButtonPressedCallback = onPressedCallback;
		}

		public void SetupContextButton(ContextMenuButtonVO ctxMenuBtnVo, Dictionary<string, Sprite> btnIconDictionary)
		{
			ResetButtonView();

			ctxMenuButtonVo = ctxMenuBtnVo;

			// cut off unneeded part of string before looking up the string in localization.
			string prefix = "contextMenuButton";
			// Cuts off as many leading characters as the prefix has, without checking that they
			// match it: "contextMenuButtonUpgrade" gives "building_contextMenu_Upgrade". A name
			// shorter than the prefix throws ArgumentOutOfRangeException.
			TextLocalizeVO localizeVo = new TextLocalizeVO() { TextId = "building_contextMenu_" + ctxMenuButtonVo.ButtonName.Substring(prefix.Length) };
			SetupTextField(TxtName, localizeVo);

			// The warning flag decides which of the two value fields shows ButtonValue; the reset
			// has already hidden the other one.
			if (ctxMenuBtnVo.IsWarning)
			{
				SetupTextField(TxtValueWarning, ctxMenuButtonVo.ButtonValue);
			}
			else
			{
				SetupTextField(TxtValueNormal, ctxMenuButtonVo.ButtonValue);
			}

			Sprite icon;
			// A missing icon only logs a warning, and ButtonIcon keeps its previous sprite because
			// the reset does not clear it.
			if (btnIconDictionary.TryGetValue(ctxMenuButtonVo.AssetName, out icon))
			{
				ButtonIcon.sprite = icon;
			}
			else
			{
				GGLog.LogWarning("No icon available for context menu button (asset name: " + ctxMenuButtonVo.AssetName + ")", LogMessageType.UserInterface);
			}

			SetButtonInteractibility(ctxMenuButtonVo.Enabled);

			PerformSetupForButtonType();

			MenuButton.onClick.AddListener(OnButtonPressed);
		}

		private void SetupTextField(TextLocalizer txtField, TextLocalizeVO value)
		{
			txtField.LoadFromVO(value);
			txtField.gameObject.SetActive(true);
		}

		private void ClearTextField(TextLocalizer txtField)
		{
			txtField.TextObject.text = string.Empty;
			txtField.gameObject.SetActive(false);
		}

		private void SetButtonInteractibility(bool interactable)
		{
			MenuButton.interactable = interactable;

			// Keeps Line's RGB and changes only alpha: 1 when enabled, 0.5 when disabled.
			Color clr = new Color();
			clr.r = Line.color.r;
			clr.g = Line.color.g;
			clr.b = Line.color.b;
			clr.a = interactable ? 1.0f : 0.5f;

			Line.color = clr;
		}

		private void PerformSetupForButtonType()
		{
			switch (ctxMenuButtonVo.ButtonType)
			{
				case ContextMenuButtonType.CollectResources: // resource collect button
					isCollectButton = true;
					// Params entries are unboxed, so the stored objects must be exactly double
					// here, and float for the build time left. Any other boxed type throws
					// InvalidCastException.
					resCurrentlyProduced = (double)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_RES_CURRENTLY_AVAILABLE];
					// Example: 7200 per hour gives a rate of 2 per second.
					resProdRatePerSecond = (double)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_RES_PROD_RATE_PER_HOUR] / 3600;
					string resName = ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_RES_NAME] as string;
					// Any resource name other than "fuel" shows the iron icon.
					if (resName == "fuel")
					{
						IconResourceFuel.gameObject.SetActive(true);
					}
					else
					{
						IconResourceIron.gameObject.SetActive(true);
					}
					SetupTextField(TxtValueNormal, ctxMenuButtonVo.ButtonValue);
					break;

				case ContextMenuButtonType.Skip: // skip button
					isSkipButton = true;
					freeSkipTime = (double)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_SKIP_FREE_SKIP_TIME];
					skipTimeLeft = (float)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_SKIP_BUILD_TIME_LEFT];
					if(IconHardCurrency != null)
					{
						IconHardCurrency.gameObject.SetActive(true);
					}
					// Restarting the timer makes the first periodic refresh come one second after
					// setup.
					autoUpdateTimer = 0.0f;
					break;

				case ContextMenuButtonType.FreeSkip: // free skip button
					isFreeSkipButton = true;
					skipTimeLeft = (float)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_SKIP_BUILD_TIME_LEFT];
					// FreeSkip leaves freeSkipTime unset, because Update checks only skipTimeLeft
					// for it. ResetButtonView restores the normal background.
					Background.sprite = BackgroundSpriteSpecial;
					break;
			}
		}

		public void Update()
		{
			if (isCollectButton)
			{
				if (resCurrentlyProduced <= (double)ctxMenuButtonVo.Params[ContextMenuButtonVO.PARAM_RES_MAX_PROD_CAPACITY]) // > caused problems, when storage was full but resAvail was still climbing because of prod rate > 0.
				{
					// Example: at 2 per second, a 0.5 s frame adds 1. Counting stops once the
					// value exceeds max capacity, which can overshoot it by one frame's increment.
					resCurrentlyProduced += (resProdRatePerSecond * Time.deltaTime);
					// The display truncates to whole units and writes through the VO's
					// replacement, which SetupTextField then shows.
					ctxMenuButtonVo.ButtonValue.Replacements["{0}"] = Core.Localization.Localize.Number((int)resCurrentlyProduced, 0);
				}
				SetupTextField(TxtValueNormal, ctxMenuButtonVo.ButtonValue);
				// The button is enabled only once at least one whole unit has accumulated.
				SetButtonInteractibility((int)resCurrentlyProduced > 0);
			}

			if (isSkipButton || isFreeSkipButton)
			{
				skipTimeLeft -= Time.deltaTime;

				bool updateValue = false;
				if (!isFreeSkipButton)  // free skip button only exists in specific moments. no need for constant updates here.
				{
					autoUpdateTimer += Time.deltaTime;
					if (autoUpdateTimer >= 1)   // only update the skip value every second instead of every frame to avoid performance issues.
					{
						autoUpdateTimer = 0;
						updateValue = true;
					}
				}

				// A regular skip refreshes every frame once the remaining time is within the
				// free-skip window, and otherwise once per second. A free skip refreshes every
				// frame after its time reaches zero.
				if ((isSkipButton && (skipTimeLeft <= freeSkipTime)) || (isFreeSkipButton && skipTimeLeft <= 0) || updateValue)
				{
					if (UpdateMenuCallback != null)
					{
						UpdateMenuCallback();
					}
				}
				else if (updateValue && UpdateMenuCallback != null)
				{
					UpdateMenuCallback();
				}
			}
		}

		private void ResetButtonView()
		{
			// Clearing all type flags makes Update do nothing until the next setup sets one again.
			isSkipButton = false;
			isCollectButton = false;
			isFreeSkipButton = false;

			if(IconHardCurrency != null)
			{
				IconHardCurrency.gameObject.SetActive(false);
			}
			if(IconResourceFuel != null)
			{
				IconResourceFuel.gameObject.SetActive(false);
			}
			if(IconResourceIron != null)
			{
				IconResourceIron.gameObject.SetActive(false);
			}
			ClearTextField(TxtName);
			ClearTextField(TxtValueNormal);
			ClearTextField(TxtValueWarning);
			Background.sprite = BackgroundSpriteNormal;
			ctxMenuButtonVo = null;
			// Removes only this view's own listener, so listeners added elsewhere stay attached.
			MenuButton.onClick.RemoveListener(OnButtonPressed);
		}
	}
}
