// ReSharper disable InconsistentNaming

using System;
using UnityEngine;
using Object = UnityEngine.Object;
namespace com.elroria.actionRTS.configurations
{
	using com.elroria.actionRTS.commons.collections;
	using contexts.main.enums;

	/// <summary>
	/// Serializable Asset file, so the designer has it easier to set up the required icons, without modifying any code.
	/// This Configuration should not contain any logic.
	/// <para/>
	/// Granularity is set to the type level, since <see cref="SpriteList"/> supports lazy loading of assets.
	/// </summary>
	[CreateAssetMenu(fileName = AssetName, menuName = AssetName, order = 999)]
	public class IconsConfiguration : ScriptableObject
	{

		/// <summary>
		/// Serves as both the default asset file name and the menu entry passed to the
		/// CreateAssetMenu attribute.
		/// </summary>
		public const string AssetName = "IconsConfiguration";

		/// <summary>
		/// Each list is filled in the inspector; every getter below builds a key string from its
		/// argument and looks it up in one of these lists.
		/// </summary>
		[SerializeField] protected SpriteList DefenseRequirementSprites;
		[SerializeField] protected SpriteList PackageSprites;
		[SerializeField] protected SpriteList RewardSprites;
		[SerializeField] protected SpriteList RankSprites;
		[SerializeField] protected SpriteList ItemSprites;
		[SerializeField] protected SpriteList ConsumableSpritesSmall;
		[SerializeField] protected SpriteList ItemTierSprites;
		[SerializeField] protected SpriteList ItemUnitTypeSprites;

		/// <summary>
		/// Used by GetSpriteForPackage to find the last segment of a product identifier.
		/// </summary>
		private const char ProductIdentifierSeparator = '_';

		#region -- public methods ---

		public Sprite GetSpriteForDefenseRequirementType(DefenseStorageItemType requirementType) {
			// ToString().ToLower() puts the lowercased enum member name into the key, so asset
			// names must use lowercase member names.
			return DefenseRequirementSprites.GetSprite(string.Format("icon_defense_requirement_{0}", requirementType.ToString().ToLower()));
		}

		public Sprite GetSpriteForRank(int rankId) {
			return RankSprites.GetSprite(string.Format("icon_aa_rank_{0}", rankId));
		}

		public Sprite GetSpriteForConsumable(string consumableName) {
			// Looks in ItemSprites, not ConsumableSpritesSmall. The name is used exactly as given,
			// with no change of case.
			return ItemSprites.GetSprite(string.Format("icon_{0}", consumableName));
		}

		public Sprite GetSmallSpriteForConsumable(int consumableId) {
			return ConsumableSpritesSmall.GetSprite(string.Format("consumable_icon_{0}", consumableId));
		}

		public Sprite GetSpriteForItemTier(int tier) {
			Sprite tierSprite;
			// The key uses tier - 1, so tier 1 looks up "icon_tier_0". The bool result is ignored,
			// and the caller gets whatever TryGetSprite wrote to the out value.
			ItemTierSprites.TryGetSprite(string.Format("icon_tier_{0}", tier - 1), out tierSprite);
			return tierSprite;
		}

		public Sprite GetWhiteIconSpriteForUnitType(string unitType) {
			Sprite tierSprite = null;
			// No separator follows "unit". For example, "Tank" becomes "icon_unittank_white". A
			// null unitType throws on ToLower.
			ItemUnitTypeSprites.TryGetSprite(string.Format("icon_unit{0}_white", unitType.ToLower()), out tierSprite);
			return tierSprite;
		}

		public Sprite GetSpriteForPackage(string productIdentifier) {
			// Only the part after the last underscore is used. "pack_gold_1" gives suffix "1". An
			// identifier with no underscore is used whole. A trailing underscore gives an empty
			// suffix, so the key is "package_icon_".
			int lastSeparatorIndex = productIdentifier.LastIndexOf(ProductIdentifierSeparator);

			string suffix = lastSeparatorIndex < 0
				? productIdentifier
				: productIdentifier.Substring(lastSeparatorIndex + 1);

			return PackageSprites.GetSprite(string.Format("package_icon_{0}", suffix));
		}
		
		public Sprite GetSpriteForRewardId(int id) {
			// Some reward ids are replaced by another id before the lookup, so they share that
			// id's sprite. For example, 101003024 becomes 101000002 and looks up
			// "reward_icon_101000002". Ids not listed pass through unchanged.
			switch (id) {
				case 101004006:
				case 101003024:
					id = 101000002;
					break;
				case 101004007:
				case 101003025:
					id = 101000003;
					break;
				case 101004001:
					id = 101003001;
					break;
				case 101004005:
					id = 101000006;
					break;
			}
			
			return RewardSprites.GetSprite(string.Format("reward_icon_{0}", id));
		}

		#endregion
	}
}
