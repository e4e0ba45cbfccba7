/*
 * Fills one reward slot from a RewardVO: icon, amount, popover text, a pooled list of extra texts
 * and, for consumable rewards, a tier image, up to two unit-type images and one of two category
 * backgrounds. Awake hides the optional parts, so a fresh slot shows only what Init later turns
 * on. Init runs the setters in a fixed sequence and either shows or explicitly hides the
 * consumable-only parts, so a pooled slot can be reused for a different kind of reward without
 * leftovers from its previous use.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class RewardItemView : MonoBehaviour
	{
		[SerializeField][Tooltip("Optional trigger for a popover that describes the reward.")]
		protected PopoverTriggerView PopoverTrigger;
		[SerializeField]
		protected GameObjectPool AdditionalTextPool;
		[SerializeField]
		protected Image IconImage;
		[SerializeField]
		public Image TierImage;
		[SerializeField]
		public Image UnitTypeImage1;
		[SerializeField]
		public Image UnitTypeImage2;
		[SerializeField]
		protected GameObject BackgroundAmmo;
		[SerializeField]
		protected GameObject BackgroundBooster;
		[SerializeField]
		protected NumberLocalizer ValueText;

		protected void Awake()
		{
			// The pool must be assigned; when it has a parent, both the parent and the template
			// are hidden until additional texts arrive.
			if (this.AdditionalTextPool.Parent != null) 
			{
				this.AdditionalTextPool.Parent.gameObject.SetActive(false);
				this.AdditionalTextPool.Template.gameObject.SetActive(false);
			}

			if (this.BackgroundAmmo != null)
			{
				this.BackgroundAmmo.SetActive (false);
			}
			if (this.BackgroundBooster != null)
			{
				this.BackgroundBooster.SetActive (false);
			}

			if (this.UnitTypeImage1 != null)
			{
				this.UnitTypeImage1.gameObject.SetActive (false);
			}
			if (this.UnitTypeImage2 != null)
			{
				this.UnitTypeImage2.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// The reward must not be null. For a reward that is not consumable the tier image, the
		/// unit-type images and the category backgrounds are hidden.
		/// </summary>
		public void Init(RewardVO reward)
		{
			SetIcon(reward.ItemSprite);
			SetAmount(reward.Amount);
			SetAdditionalTexts(reward.AdditionalTexts);
			SetName(reward.RewardId);

			if (reward.IsConsumable)
			{
				SetTier(reward.LevelSprite);
				SetItemCategory(reward.ItemCategory);
				SetUnitType(reward.UnitTypeSprite1, reward.UnitTypeSprite2);
			}
			else
			{
				if (this.TierImage != null)
				{
					this.TierImage.gameObject.SetActive(false);
				}
				SetUnitType(null, null);
				if (this.BackgroundAmmo != null)
				{
					this.BackgroundAmmo.SetActive (false);
				}
				if (this.BackgroundBooster != null)
				{
					this.BackgroundBooster.SetActive (false);
				}
			}
		}

		/// <summary>
		/// A slot is shown only when both the image and the sprite exist; a slot without a sprite
		/// is hidden.
		/// </summary>
		private void SetUnitType(Sprite unitTypeSprite1, Sprite unitTypeSprite2)
		{
			if (this.UnitTypeImage1 != null)
			{
				this.UnitTypeImage1.gameObject.SetActive(unitTypeSprite1 != null);
				this.UnitTypeImage1.sprite = unitTypeSprite1;
			}
			if (this.UnitTypeImage2 != null)
			{
				this.UnitTypeImage2.gameObject.SetActive(unitTypeSprite2 != null);
				this.UnitTypeImage2.sprite = unitTypeSprite2;
			}
		}

		/// <summary>
		/// Unlike the unit-type slots, the tier image is shown whether or not levelSprite is null.
		/// </summary>
		private void SetTier(Sprite levelSprite)
		{
			if (this.TierImage != null)
			{
				this.TierImage.gameObject.SetActive(true);
				this.TierImage.sprite = levelSprite;
			}
		}

		private void SetAmount(double amount)
		{
			ValueText.Value = amount;
		}

		/// <summary>
		/// A null sprite keeps whatever sprite the image already had, including one from an earlier
		/// Init of a reused slot; otherwise the image is resized to the sprite's native pixel size.
		/// </summary>
		private void SetIcon(Sprite sprite)
		{
			if (sprite != null)
			{
				IconImage.sprite = sprite;
				IconImage.SetNativeSize();
			}
		}

		/// <summary>
		/// Combat packages show the ammo background, and XP or booster packages show the booster
		/// background; any other package type leaves both backgrounds as they were.
		/// </summary>
		private void SetItemCategory(PackageType itemCategory)
		{
			switch (itemCategory)
			{
			case PackageType.UnitCombat:
			case PackageType.DefenseCombat:
				if (this.BackgroundAmmo != null)
				{
					this.BackgroundAmmo.SetActive (true);
				}
				if (this.BackgroundBooster != null)
				{
					this.BackgroundBooster.SetActive (false);
				}
				break;
			case PackageType.UnitXp:
			case PackageType.UnitBooster:
			case PackageType.DefenseBooster:
				if (this.BackgroundAmmo != null)
				{
					this.BackgroundAmmo.SetActive (false);
				}
				if (this.BackgroundBooster != null)
				{
					this.BackgroundBooster.SetActive (true);
				}
				break;
			}
		}

		/// <summary>
		/// The popover text is fetched from the localization singleton even when no trigger is
		/// assigned; it is applied only when the trigger exists.
		/// </summary>
		private void SetName(int rewardId)
		{
			TextLocalizeVO localization = LocalizationService.Instance.GetPopoverText(rewardId);
			if (PopoverTrigger != null)
			{
				PopoverTrigger.SetText(localization);
			}
		}

		/// <summary>
		/// Pooled texts are returned first, so a reused slot never keeps texts from a previous
		/// reward. Without a parent the method stops there, and a null or empty collection hides
		/// the parent. For example, three texts activate the parent and take three TextLocalizer
		/// items from the pool, one per text in enumeration order.
		/// </summary>
		private void SetAdditionalTexts(ICollection<TextLocalizeVO> texts)
		{
			this.AdditionalTextPool.ReturnAll();

			if (this.AdditionalTextPool.Parent == null) { return; }

			var hasAdditionalTexts = texts != null && texts.Count > 0;
			this.AdditionalTextPool.Parent.gameObject.SetActive(hasAdditionalTexts);

			if (!hasAdditionalTexts) { return; }

			foreach (TextLocalizeVO textVO in texts)
			{
				var textLocalizer = this.AdditionalTextPool.Get<TextLocalizer>();
				textLocalizer.LoadFromVO(textVO);
			}
		}
	}
}
