/*
 * Builds localization text ids by joining fixed prefixes and suffixes to lower-cased item names,
 * and wraps a consumable's tier in a ready-to-format TextLocalizeVO. Building and unit ids cut the
 * name at the last "Level", so all levels of one entity share a text id. HasLocalization asks
 * Localize whether a text id resolves to anything other than itself.
 */
using System.Collections;
using com.elroria.actionRTS.localization.config;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;

namespace com.elroria.actionRTS.localization.utils
{
	public static class LocalizeUtil
	{
		private static readonly string BuildingNamePrefix = "building_name_";
		private static readonly string BuildingDescriptionPrefix = "building_description_";
		private static readonly string UnitNamePrefix = "unit_name_";
		private static readonly string LevelSuffix = "Level";
		private static readonly string ResourceNamePrefix = "generic_resource_";
		private static readonly string ConsumablePrefix = "consumable_";
		private static readonly string DescriptionSuffix = "_description";
		private static readonly string NameSuffix = "_name";

		public static string GetBuildingNameTextId(string buildingName)
		{
			if (string.IsNullOrEmpty(buildingName))
			{
				return string.Empty;
			}
			// The name is cut at the last "Level": "BarracksLevel3" has it at index 8, which gives
			// "building_name_barracks", while a name without it is only lower-cased. A null or
			// empty name has already returned string.Empty.
			int leveledPosition = buildingName.LastIndexOf(LevelSuffix);
			return leveledPosition == -1 ? BuildingNamePrefix + buildingName.ToLower() : BuildingNamePrefix + buildingName.Substring(0, leveledPosition).ToLower();
		}

		public static string GetBuildingDescriptionTextId(string buildingName) 
		{
			int leveledPosition = buildingName.LastIndexOf(LevelSuffix);
			return leveledPosition == -1 ? BuildingDescriptionPrefix + buildingName.ToLower() : BuildingDescriptionPrefix + buildingName.Substring(0, leveledPosition).ToLower();
		}

		public static TextLocalizeVO GetConsumableNameAndTierText(string consumableName, int tier)
		{
            // The name is lower-cased before the key is built, so "Speed" becomes
            // "consumable_speed_name", then localized once here; the tier goes into the table as a
            // raw int.
            string localizedConsumableName = Localize.Text(GetConsumableNameText(consumableName.ToLower()));

			return new TextLocalizeVO
			{
				TextId = "consumables_consumableLevel_info",
				Replacements = new Hashtable
                {
                    { TextReplacementConstants.Tier, tier },
                    { TextReplacementConstants.Boostername, localizedConsumableName }
                }
			};
		}

		public static string GetConsumableNameText(string consumableName)
		{
			return ConsumablePrefix + consumableName + NameSuffix;
		}

		public static string GetConsumableDescriptionText(string consumableName)
		{
			return ConsumablePrefix + consumableName + DescriptionSuffix;
		}

		public static string GetUnitNameTextId(string unitName) 
		{
			// This uses the same cut as the building variant: "ArcherLevel2" gives
			// "unit_name_archer".
			int leveledPosition = unitName.LastIndexOf(LevelSuffix);
			return leveledPosition == -1 ? UnitNamePrefix + unitName.ToLower() : UnitNamePrefix + unitName.Substring(0, leveledPosition).ToLower();
		}

		public static string GetResourceNameTextId(string resourceName)
		{
			if (string.IsNullOrEmpty(resourceName))
			{
				return string.Empty;
			}
			return ResourceNamePrefix + resourceName.ToLower();
		}

		public static bool HasLocalization(string textId)
		{
			// A translation counts as missing when Localize.Text returns the id unchanged, or the
			// id followed by Localize.DebugSign while debug mode is active.
			return !Localize.Text(textId).Equals(Localize.DebugModeActive ? textId + Localize.DebugSign : textId);
		}
	}

}
