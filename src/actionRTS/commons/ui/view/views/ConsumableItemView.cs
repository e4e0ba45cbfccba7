/*
 * Renders one consumable entry: item sprite, tier badge, unit-type icons, pack size, hard-currency
 * cost, the buttons its view state allows, and an ammo or booster background chosen by category.
 * Init stores the VO and runs the icon, callback, view-state and background steps. Every other
 * member reads ConsumableItemVo, so Init must be called first. SetEquipped and the Amount setter
 * write to that VO as well as to the UI, keeping the two in step. CompareTo lets lists of these
 * views sort ascending by ConsumableLevelId.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class ConsumableItemView : MonoBehaviour, IComparable
	{
		[SerializeField]
		protected NumberLocalizer HardCurrencyCost;
		[SerializeField]
		protected NumberLocalizer PackageContentSize;
		[SerializeField]
		protected Image ItemImage;
		[SerializeField]
		protected Image TierImage;
		[SerializeField]
		protected Image UnitTypeImage;
		[SerializeField]
		protected Image SecondUnitTypeImage;
		[SerializeField]
		protected Button PortraitButton;

		[SerializeField]
		protected Button BuyButton;
		[SerializeField]
		protected Button EquipButton;
		[SerializeField]
		protected Button UnequipButton;

		[SerializeField]
		protected GameObject AmountContainer;

		[SerializeField]
		protected GameObject HighlightBuyableHC;
		[SerializeField]
		protected GameObject HighlightEquipped;
		[SerializeField]
		protected GameObject BackgroundAmmo;
		[SerializeField]
		protected GameObject BackgroundBooster;

		public ConsumableItemView()
		{
		}

		/// <summary>
		/// Null until Init. The button lambdas read it at click time, so they use whichever VO was
		/// set last.
		/// </summary>
		public ConsumableItemVO ConsumableItemVo
		{
			get;
			private set;
		}

		/// <summary>
		/// iconsConfiguration must not be null, since InitIcons calls its methods directly.
		/// </summary>
		public void Init(ConsumableItemVO vo, IconsConfiguration iconsConfiguration)
		{
			ConsumableItemVo = vo;
			PackageContentSize.Value = vo.ConsumableAmount;
			HardCurrencyCost.Value = vo.HardCurrencyCost;
			InitIcons(iconsConfiguration);
			InitButtonCallbacks();
			InitViewState();
			InitBackground();
		}

		private void InitIcons(IconsConfiguration iconsConfig)
		{
			UnitType unitType = ConsumableItemVo.ItemUnitType;
			ItemImage.sprite = iconsConfig.GetSpriteForConsumable(ConsumableItemVo.ConsumableName);
			ItemImage.SetNativeSize();
			// The tier badge is hidden when the configuration has no sprite for that tier.
			InitOrHideSprite(TierImage, iconsConfig.GetSpriteForItemTier(ConsumableItemVo.ItemTier));
			UnitTypeImage.gameObject.SetActive(unitType != UnitType.None);
			if (unitType != UnitType.None)
			{
				// Both shows the Land icon here and also enables SecondUnitTypeImage. Only a plain
				// Land item goes through the allowed-unit check, which switches the icon key to
				// "mortartank".
				string unitTypeString = unitType == UnitType.Both ? UnitType.Land.ToString() : unitType.ToString();
				if (unitType == UnitType.Land && IsThisUnitMortarTank(ConsumableItemVo.AllowedUnit))
				{
					unitTypeString = "mortartank";
				}

				InitOrHideSprite(UnitTypeImage,iconsConfig.GetWhiteIconSpriteForUnitType(unitTypeString));
			}
			// The second icon is visible only for Both, so None and single types hide it.
			SecondUnitTypeImage.gameObject.SetActive(unitType == UnitType.Both);

		}

		private bool IsThisUnitMortarTank(List<IAllowedUnitItemNodeVO> allowedUnit)
		{
			// Returns true as soon as any allowed unit has the checked XmlId; an empty list gives
			// false.
			for (int i = 0; i < allowedUnit.Count; i++)
			{
				if (allowedUnit[i].XmlId == 102000006)
				{
					return true;
				}
			}
			return false;
		}
		private void InitButtonCallbacks()
		{
			// With a null callback the portrait button is made non-interactable, and its earlier
			// listeners are left attached.
			bool showPortraitButton = ConsumableItemVo.OnPortraitClickCallback != null;
			PortraitButton.interactable = showPortraitButton;
			if (showPortraitButton)
			{
				PortraitButton.onClick.RemoveAllListeners();
				PortraitButton.onClick.AddListener(()=>ConsumableItemVo.OnPortraitClickCallback(ConsumableItemVo.ConsumableLevelId, ConsumableItemVo.ItemCategory));
			}

			// All three action buttons raise the same callback with level id and category, and the
			// view state decides which button is visible. When the callback is null, listeners
			// from an earlier Init remain.
			if (ConsumableItemVo.OnButtonClickCallback != null)
			{
				BuyButton.onClick.RemoveAllListeners();
				BuyButton.onClick.AddListener(()=>ConsumableItemVo.OnButtonClickCallback(ConsumableItemVo.ConsumableLevelId, ConsumableItemVo.ItemCategory));
				EquipButton.onClick.RemoveAllListeners();
				EquipButton.onClick.AddListener(()=>ConsumableItemVo.OnButtonClickCallback(ConsumableItemVo.ConsumableLevelId, ConsumableItemVo.ItemCategory));
				UnequipButton.onClick.RemoveAllListeners();
				UnequipButton.onClick.AddListener(()=>ConsumableItemVo.OnButtonClickCallback(ConsumableItemVo.ConsumableLevelId, ConsumableItemVo.ItemCategory));
			}
		}

		private void InitViewState()
		{
			// Both highlights are reset on every Init. Only Equippable turns HighlightEquipped
			// back on, through SetEquipped, and HighlightBuyableHC stays off in every state.
			HighlightBuyableHC.SetActive(false);
			HighlightEquipped.SetActive(false);

			switch (ConsumableItemVo.ItemViewStateEnum)
			{
				case ConsumableItemViewStateEnum.IconOnly:
					// Only IconOnly hides the amount container; IconAndAmount shows it, and other
					// states leave it as it was before.
					AmountContainer.SetActive(false);
					BuyButton.gameObject.SetActive(false);
					EquipButton.gameObject.SetActive(false);
					UnequipButton.gameObject.SetActive(false);
					break;

				case ConsumableItemViewStateEnum.Shop:
					BuyButton.gameObject.SetActive(true);
					EquipButton.gameObject.SetActive(false);
					UnequipButton.gameObject.SetActive(false);
					break;

				case ConsumableItemViewStateEnum.Equippable:
					BuyButton.gameObject.SetActive(false);
					SetEquipped(ConsumableItemVo.IsEquipped);
					break;

				case ConsumableItemViewStateEnum.IconAndAmount:
					AmountContainer.SetActive(true);
					BuyButton.gameObject.SetActive(false);
					EquipButton.gameObject.SetActive(false);
					UnequipButton.gameObject.SetActive(false);
					break;
			}
		}

		private void InitBackground()
		{
			// Combat categories get the ammo background and booster categories the booster one.
			// Any other category leaves both as they were.
			switch (ConsumableItemVo.ItemCategory)
			{
				case PackageType.UnitCombat:
				case PackageType.DefenseCombat:
					BackgroundAmmo.SetActive(true);
					BackgroundBooster.SetActive(false);
					break;
				case PackageType.UnitBooster:
				case PackageType.DefenseBooster:
					BackgroundAmmo.SetActive(false);
					BackgroundBooster.SetActive(true);
					break;
			}
		}

		private void InitOrHideSprite(Image img, Sprite spr)
		{
			// A null sprite hides the image; otherwise SetNativeSize resizes it to the new sprite.
			img.gameObject.SetActive(spr != null);
			if (spr != null)
			{
				img.sprite = spr;
				img.SetNativeSize();
			}
		}

		/// <summary>
		/// Public so callers can toggle equipping without re-running Init. Exactly one of the Equip
		/// and Unequip buttons ends up visible.
		/// </summary>
		public void SetEquipped(bool state)
		{
			ConsumableItemVo.IsEquipped = state;
			HighlightEquipped.SetActive(state);
			EquipButton.gameObject.SetActive(!state);
			UnequipButton.gameObject.SetActive(state);
		}

		public int Amount
		{
			get
			{
				return ConsumableItemVo.ConsumableAmount;
			}
			// Keeps the VO and the pack-size label in step.
			set
			{
				ConsumableItemVo.ConsumableAmount = value;
				PackageContentSize.Value = value;
			}
		}

		/// <summary>
		/// Orders ascending by ConsumableLevelId: ids 3 and 7 give -1, so 3 sorts first, and equal
		/// ids give 0. obj is expected to be a ConsumableItemView.
		/// </summary>
		public int CompareTo(object obj)
		{
			int result = 0;
			ConsumableItemView other = obj as ConsumableItemView;
			if (ConsumableItemVo.ConsumableLevelId < other.ConsumableItemVo.ConsumableLevelId)
			{
				result = -1;
			}
			else if (ConsumableItemVo.ConsumableLevelId > other.ConsumableItemVo.ConsumableLevelId)
			{
				result = 1;
			}
			return result;
		}
	}
}
