using System;
using System.Collections;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class ConditionService : IConditionService
    {

        #region Repositories, Services, Models

        [Inject]
        public ISagaMapService SagaMapService { get; set; }
        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        #endregion

        #region Constructor

        public ConditionService()
        {
        }

        #endregion

        #region IConditionService implementation

        public TextLocalizeVO GetObjectiveDescription(
            string descriptionFormat,
            ConditionType conditionType,
            string name,
            int targetId,
            long value
            )
        {
            // Keys are the literal placeholders in the localized text; {AMOUNT} is always set,
            // other keys only for the matching condition types.
            var descriptionReplacements = new Hashtable();
            descriptionReplacements["{AMOUNT}"] = value.ToString();

            switch (conditionType)
            {
                case ConditionType.BuildingLevel:
                case ConditionType.DefenseLevel:
                    string buildingName;
                    int buildingLevel;
                    // The level comes from the name, not from value, which here is only used to
                    // skip its digits in the name.
                    DecomposeQuestNameIntoPieces(name, conditionType.ToString(), value, out buildingName, out buildingLevel);
                    descriptionReplacements["{BUILDINGNAME}"] = Core.Localization.Localize.Text(LocalizeUtil.GetBuildingNameTextId(buildingName));
                    descriptionReplacements["{BUILDINGLEVEL}"] = buildingLevel.ToString();
                    break;
                case ConditionType.Collect:
                case ConditionType.Spend:
                case ConditionType.LootPvp:
                case ConditionType.LootPvpDefending:
                    IPropertyItemNodeVO propertyVo = StaticDataService.GetPropertyVo(targetId);
                    if(propertyVo != null)
                    {
                        descriptionReplacements["{CURRENCYNAME}"] = Core.Localization.Localize.Text(LocalizeUtil.GetResourceNameTextId(propertyVo.Name));
                    }
                    else
                    {
                        // An unknown resource id gives an empty currency name, so the placeholder
                        // still gets replaced.
                        descriptionReplacements["{CURRENCYNAME}"] = string.Empty;
                    }
                    break;
                case ConditionType.HaveUnlockedSagaMapLevel:
                case ConditionType.OneStarVictoryPve:
                case ConditionType.ThreeStarVictoryPve:
                    descriptionReplacements["{SAGAMAPLEVEL}"] = SagaMapService.GetSagaMapLevel(targetId).LevelNumber;
                    break;
                case ConditionType.Destroy:
                    string objectName;
                    int objectLevel;
                    // Only the name is used; a level parsed from the name is dropped, so Destroy
                    // texts get no {BUILDINGLEVEL}.
                    DecomposeQuestNameIntoPieces(name, conditionType.ToString(), value, out objectName, out objectLevel);
                    descriptionReplacements["{BUILDINGNAME}"] = Core.Localization.Localize.Text(LocalizeUtil.GetBuildingNameTextId(objectName));
                    break;
            }

            // The text id is the format filled with the enum name, lowercased, so ids must be
            // stored in lowercase.
            return new TextLocalizeVO
            {
                TextId = string.Format(descriptionFormat, conditionType).ToLower(),
                Replacements = descriptionReplacements,
            };

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Used to extract information from the ConditionItem name.
        ///</summary>
        private static void DecomposeQuestNameIntoPieces(string name, string conditionType, long value, out string questObject, out int questLevel)
        {
            // Strips the condition type prefix from the name, so the name must start with that
            // text; a shorter name makes Substring throw.
            string specificObject = name.Substring(conditionType.Length, name.Length - conditionType.Length);
            // Drops the trailing "Quest" suffix. For example "BuildingLevelBarracksLevel3Quest"
            // with type "BuildingLevel" leaves "BarracksLevel3".
            specificObject = specificObject.Substring(0, specificObject.Length - "Quest".Length);
            // A positive value is taken to be written right after the prefix, so its digit count
            // is cut from the front; zero or negative values leave the text as is.
            if (value > 0)
            {
                specificObject = specificObject.Substring(value.ToString().Length, specificObject.Length - value.ToString().Length);   
            }
            string isLevelSpecified = "Level";
            int objectLevelStart = specificObject.IndexOf(isLevelSpecified, StringComparison.Ordinal);

            // Must be greater than zero, not -1, so a text that begins with "Level" is kept whole
            // as the object name.
            if (objectLevelStart > 0)
            {
                questObject = specificObject.Substring(0, objectLevelStart);
                string questLevelInText = specificObject.Substring(objectLevelStart + isLevelSpecified.Length, specificObject.Length - (objectLevelStart + isLevelSpecified.Length));
                // A suffix that does not parse leaves questLevel at 0, and TryParse never throws
                // here.
                int.TryParse(questLevelInText, out questLevel);
            }
            else
            {
                questObject = specificObject;
                questLevel = 0;
            }
        }

        #endregion
    }
}
